/*
 * Level-complete screen. On enabling, it reads the two optional star conditions from the Room,
 * colours the stars and texts, and saves the star total as the best for whichever room singleton
 * exists. Its buttons load Entry or reload the current scene, and room scripts push the coin
 * rewards and the watched-video state into it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasComplete : MonoBehaviour 
{
	public Color completeStarColor;
	public Color failedStarColor;
	public Color completeTextColor;
	public Color failedTextColor;
	public Image star2;
	public Image star3;
	public Text text2;
	public Text text3;
	public Text textCoins;
	public Text textRedCoins; 
	public Button buttonDoubleReward;
	public Animator animatorDoubleReward;
	private Room _room;
	private bool _isStar2;
	private bool _isStar3;
	private bool _isDoubledReward;
	private int _blueReward;
	private int _redReward;

	private void Awake() 
	{
		_room = FindObjectOfType<Room>();
		_isDoubledReward = false;
	}

	private void OnEnable() 
	{
		_isStar2 = _room.API_IsStar2();
		_isStar3 = _room.API_IsStar3();
		
		star2.color = _isStar2 ? completeStarColor : failedStarColor;
		text2.color = _isStar2 ? completeTextColor : failedTextColor;
		star3.color = _isStar3 ? completeStarColor : failedStarColor;
		text3.color = _isStar3 ? completeTextColor : failedTextColor;
		text3.text = "Collected All Coins(" + _room.CurrentCoins.ToString() + " / " + _room.MaxCoins.ToString() + ")";

		// One star is given for finishing, plus one per met condition; for example, star2 met and
		// star3 not met gives 2.
		int starCount = 1;
		if(_isStar2)
			starCount++;
		if(_isStar3)
			starCount++;
		// The first non-null room singleton decides which saved total is updated, and a lower
		// count never overwrites a higher one.
		if(Room0.This != null)
		{
			if(GameData.This.Room0Stars < starCount)
				GameData.This.Room0Stars = starCount;
		}else if(Room1.This != null)
		{
			if(GameData.This.Room1Stars < starCount)
				GameData.This.Room1Stars = starCount;
		}else if(Room2.This != null)
		{
			if(GameData.This.Room2Stars < starCount)
			GameData.This.Room2Stars = starCount;
		}else if(Room3.This != null)
		{
			if(GameData.This.Room3Stars < starCount)
			GameData.This.Room3Stars = starCount;
		}else if(Room4.This != null)
		{
			if(GameData.This.Room4Stars < starCount)
			GameData.This.Room4Stars = starCount;
		}else if(Room5.This != null)
		{
			if(GameData.This.Room5Stars < starCount)
			GameData.This.Room5Stars = starCount;
		}
	}

	public void Action_Next()
	{
		if(GameData.This)
			GameData.This.SelectedRoom++;
		
		SceneManager.LoadScene("Entry");
	}

	public void Action_Home()
	{
		SceneManager.LoadScene("Entry");
	}

	public void Action_Restart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void API_WatchedVideo()
	{
		animatorDoubleReward.enabled = false;
		// Stops the double-reward prompt animating and makes its button unpressable.
		buttonDoubleReward.interactable = false;
	}

	public void API_SetInfo(int blueReward, int redReward)
	{
		_blueReward = blueReward;
		_redReward = redReward;
		textCoins.text = _blueReward.ToString();
		textRedCoins.text = _redReward.ToString();
	}
}
