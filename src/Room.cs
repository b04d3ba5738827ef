/*
 * Holds one level's running state: lives, coins, red coins and their HUD text. Awake sets the
 * audio volume, picks the starting lives from the purchase flags, counts the coins placed in the
 * scene as the totals, and shows the skill buttons the player owns. Other scripts call the API
 * methods when coins are taken, lives are gained or the ninja dies. On completion it stops input
 * and asks the server for the level award. A rewarded video can double that award.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Room : MonoBehaviour {

	public GameObject canvasLoose;
	public GameObject mobileControls; 
	public GameObject buttonSkillJump;
	public GameObject buttonSkillInvisible;
	public AudioSource audioSourceGame;
	public AudioSource audioSourceWin;
	
	public Text textLives;
	public Text textMaxCoins;
	public Text textMaxRedCoins;
	public Text textCurrentCoins;
	public Text textCurrentRedCoins;

	/// <summary>
	/// Counts every death, even ones that cost the level; star 2 reads it.
	/// </summary>
	private int _livesOutCounter = 0;
	private int _deathCounter = 0;
	private NinjaMovementScript _ninjaMovementScript;

	private Touch_BTN_Arrows _tba;
	private int _maxCoins;
	private int _maxRedCoins;
	private int _currentCoins;
	private int _currentRedCoins;
	private int _lives;
	private int _time;
	public int DeathCounter { get { return _deathCounter; } }
	public int MaxCoins { get { return _maxCoins; } }
	public int MaxRedCoins { get { return _maxRedCoins; } }
	public int CurrentCoins { get { return _currentCoins; } }
	public int CurrentRedCoins { get { return _currentRedCoins; } }
	
	
	
	private void Awake()
	{ 
		if(GameData.This.IsAudio)
		{
			audioSourceGame.volume = 1f;
			audioSourceWin.volume = 1f;
		}
		else
		{
			audioSourceGame.volume = 0;
			audioSourceWin.volume = 0;
		}

		// The highest tier is checked first, so owning purchases 1 and 3 gives 10 lives; with no
		// purchase flag set, the start is 5.
		_lives = ServerConnector.This.PlayerData["is iap 3"] == "1" ? 10 : ServerConnector.This.PlayerData["is iap 2"] == "1" ? 8 : ServerConnector.This.PlayerData["is iap 1"] == "1" ? 7 : 5;
		_tba = FindObjectOfType<Touch_BTN_Arrows>();
		
		textLives.text = _lives.ToString();
		
		// The totals are fixed from the coins found at Awake, so coins created later do not raise
		// them.
		_maxCoins = FindObjectsOfType<Coin>().Length;
		textMaxCoins.text = _maxCoins.ToString();
		
		_maxRedCoins = FindObjectsOfType<RedCoin>().Length;
		textMaxRedCoins.text = _maxRedCoins.ToString();
		
		_ninjaMovementScript = FindObjectOfType<NinjaMovementScript>();
		
		textCurrentCoins.text = "0";
		textCurrentRedCoins.text = "0"; 
		_currentCoins = 0;
		_currentRedCoins = 0;

		if(GameData.This != null)
		{
			bool isJump = false;
			bool isInvisible = false;
			// Each skill stays off unless its key is present and equals "1".
			if(ServerConnector.This.PlayerData.ContainsKey("is skill 1"))
				isJump = ServerConnector.This.PlayerData["is skill 1"] == "1";
			if(ServerConnector.This.PlayerData.ContainsKey("is skill 2"))
				isInvisible = ServerConnector.This.PlayerData["is skill 2"] == "1";

			buttonSkillJump.SetActive(isJump);
			buttonSkillInvisible.SetActive(isInvisible);
		}

		
	}

	/// <summary>
	/// Called back after the rewarded video; it shows the double-reward panel of the first Room0 to
	/// Room5 instance found, then asks the server to double the award.
	/// </summary>
	private void _DoubleReward()
	{
		if(Room0.This != null)
		{
			Room0.This.doubleCanvas.SetActive(true);
		}
		else if(Room1.This != null)
		{
			Room1.This.doubleCanvas.SetActive(true);
		}
		else if(Room2.This != null)
		{
			Room2.This.doubleCanvas.SetActive(true);
		}
		else if(Room3.This != null)
		{
			Room3.This.doubleCanvas.SetActive(true);
		}
		else if(Room4.This != null)
		{
			Room4.This.doubleCanvas.SetActive(true);
		}
		else if(Room5.This != null)
		{
			Room5.This.doubleCanvas.SetActive(true);
		}

		ServerConnector.This.API_DoubleLevelAward(CurrentCoins, CurrentRedCoins);
	}
		
///////////////////////////////////////////////////////////////////
	public void API_AddCoin()
	{
		_currentCoins ++;
		textCurrentCoins.text = _currentCoins.ToString();
	}

	///////////////////////////////////////////////////////////////////
	public void API_AddLive()
	{
		_lives ++;
		textLives.text = _lives.ToString();
	}
	///////////////////////////////////////////////////////////////////
	public void API_AddLives(int count)
	{
		_lives += count;
		textLives.text = _lives.ToString();
	}
///////////////////////////////////////////////////////////////////
	public void API_AddRedCoin()
	{
		_currentRedCoins ++;
		textCurrentRedCoins.text = _currentRedCoins.ToString();
	}
		
///////////////////////////////////////////////////////////////////
	public void API_NinjaDies()
	{
		// From 1 life, the count drops to 0, so the ninja is hidden and the lose panel opens; from
		// any higher count the ninja respawns.
		_lives --;
		_livesOutCounter ++;

		textLives.text = _lives.ToString();
		if(_lives < 1)
		{
			_deathCounter ++;
			_ninjaMovementScript.gameObject.SetActive(false);
			canvasLoose.SetActive(true);
		}
		else 
		{
			_ninjaMovementScript.API_Respawn(); 
		}
	}

	/// <summary>
	/// Brings the ninja back after a loss; the life count is left as it is.
	/// </summary>
	public void API_ReturnNinja()
	{
		_ninjaMovementScript.gameObject.SetActive(true);
		_ninjaMovementScript.API_Respawn();
	}
///////////////////////////////////////////////////////////////////
	public void API_Complete()
	{  
		// Touch input is released before movement is turned off, so no held direction stays
		// active.
		_tba.OnRelease_IE(0);
		mobileControls.SetActive(false);
		_ninjaMovementScript.enabled = false;

		// The server gets a room number one above the selected room index.
		ServerConnector.This.API_GetLevelAward(CurrentCoins, CurrentRedCoins, GameData.This.SelectedRoom+1);
	}

	public void API_DoubleReward()
	{
		AdsController.This.API_ShowRewardedVideo(_DoubleReward);
	}
	
	public bool API_IsStar2()
	{
		// Two deaths still earn the star; a third loses it.
		return _livesOutCounter < 3;
	}
	public bool API_IsStar3()
	{
		// If the level has no coins, 0 >= 0 holds and this star is always earned.
		return _currentCoins >= _maxCoins;
	}

}
