/*
 * Runs the entry menu: a room carousel, two skills bought with blue or red coins, rewarded-video
 * and daily coin gifts, three in-app purchase tiers, an audio toggle and a quit prompt. API_Init
 * copies player values from ServerConnector.This.PlayerData into private fields and redraws
 * everything through _UpdateUI, so it must run before the menu is used, because the fields start
 * at zero. Button actions start server calls directly or through a rewarded ad. Results come back
 * through the API_ methods, and most of them only raise a flag. Update polls those flags each
 * frame; the matching handler clears its flag, rereads PlayerData and redraws, so a result shows
 * on the next frame rather than inside the callback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UserInterface_Entry : UserInterface {
	//ROOMS
	public GameObject[] rooms;

	//QUIT
	public GameObject canvasQuit;

	//SKILLS
	public GameObject activatedJumpObjects;
	public GameObject deactivatedJumpObjects;
	public GameObject activatedInvisibleObjects;
	public GameObject deactivatedInvisibleObjects;

	//IS FIRST LAUNCH
	public GameObject imageIsFirstLaunch;
	/// <summary>
	/// Stored in PlayerPrefs as an int; a missing key reads as 1, so this is true until API_Init
	/// first writes false.
	/// </summary>
	public bool IsFirstLaunch { 
		get{return PlayerPrefs.GetInt ("UserInterface_Entry : IsFirstLaunch" , 1) == 1;}
		set{PlayerPrefs.SetInt ("UserInterface_Entry : IsFirstLaunch" , value ? 1 : 0);}
	}

	//IAP
	public GameObject imageBoughtIap1;
	public GameObject imageBoughtIap2;
	public GameObject imageBoughtIap3;

	//IAP PANEL
	public GameObject panelBeginIap;
	public GameObject panelLoadingIap;
	public GameObject panelCompleteIap;
	public GameObject panelFailedIap;

	public GameObject go_AudioMenu;

	//BUTTONS
	public Button buttonJumpSkill;
	public Button buttonInvisibleSkill;
	public Button buttonFiftyCoins;
	public Button buttonDailyCoins;
	public Button buttonDailyRedCoins;
	public Button buttonRight;
	public Button buttonLeft;
	public Button buttonSelectRoom;
	public Button buttonIap1;
	public Button buttonIap2;
	public Button buttonIap3;

	//TEXT
	public Text textCoins;
	public Text textRedCoins;
	public Text textDailyCoins;
	public Text textDailyRedCoins;
	public Text textSkillJumpCost;
	public Text textSkillInvisibleCost;
	public Text dailyGifts;
	public Sprite spriteAudioOn;
	public Sprite spriteAudioOff;

	public Button buttonAudio;

	public Animator animatorDailyCoinsButton;
	public Animator animatorDailyRedCoinsButton;





	//--->

	[HideInInspector] public int lastOpenedLevel;
	/// <summary>
	/// Set by the three Begin callbacks and read only by _WatchVideoComplete to choose which award
	/// panel appears, since all three reward kinds share the same completion and failure flags.
	/// </summary>
	[HideInInspector] public SERVER_REQUEST serverRequest;

	/// <summary>
	/// Copies of PlayerData values; they change only in API_Init and the flag handlers below, never
	/// locally when a button is pressed.
	/// </summary>
	private int _awardBlueAllow;
	private int _awardBlueDailyAllow;
	private int _awardRedDailyAllow;
	private int _coinsBlue;
	private int _coinsRed;
	private bool _isSkill1;
	private bool _isSkill2;
	private int _costSkill1;
	private int _costSkill2;
	private bool _isIap1;
	private bool _isIap2;
	private bool _isIap3;
	private int _currentRoom;

	/// <summary>
	/// Raised by API_ callbacks and cleared by the handler that consumes them in Update, so each
	/// result is handled once.
	/// </summary>
	private bool _watchVideo_Complete;
	private bool _watchVideo_Failed;

	private bool _activationJump_Complete;
	private bool _activationInvisible_Complete;
	private bool _iap_Complete;
	private bool _iap_Failed;

	public GameObject watchVideo_Canvas;
	public GameObject watchVideo_LoadingAward;
	public GameObject watchVideo_Complete;
	public GameObject watchVideo_Faild;

	public GameObject watchVideoAward_Info;
	public GameObject watchVideoDailyAward_Info;
	public Text textRewardDaily;
	public GameObject redCoinsDailyAward_Info;

	protected override void _Init(){}

	protected override void _Localize(){}

	new void Update(){
		// Unity calls only this most derived Update, so the base's Escape check is run from here.
		base.Update ();
		// Each handler returns at once unless its flag is set, so an idle frame only tests six
		// booleans.
		_WatchVideoComplete ();
		_WatchVideoFaild ();
		_ActivateJumpComplete ();
		_ActivateInvisibleComplete ();
		_IapComplete ();
		_IapFailed ();
	}

	protected override void _OnEscape() {
		canvasQuit.SetActive (true);
	}

	void _UpdateUI(){
		_DisplayInformation ();
		_RenderSkillsButtons ();
		_RenderDailyGifts ();
		_RenderIap ();
		_ShowRoom ();
	}

	void _DisplayInformation(){
		textCoins.text = _coinsBlue.ToString();
		textSkillJumpCost.text = _costSkill1.ToString();

		textRedCoins.text = _coinsRed.ToString();
		textSkillInvisibleCost.text = _costSkill2.ToString();
	}

	void _RenderSkillsButtons(){
		// The button is disabled when the skill is unaffordable or already active; for example 40
		// blue coins against a cost of 50 disables it. Jump is paid in blue coins, invisibility in
		// red.
		if (_coinsBlue < _costSkill1 || _isSkill1) {	
			buttonJumpSkill.interactable = false;
		} else {
			buttonJumpSkill.interactable = true;
		}

		if (_coinsRed < _costSkill2 || _isSkill2) {		
			buttonInvisibleSkill.interactable = false;
		} else {
			buttonInvisibleSkill.interactable = true;
		}

		activatedJumpObjects.SetActive (_isSkill1);
		deactivatedJumpObjects.SetActive (!_isSkill1);
		activatedInvisibleObjects.SetActive (_isSkill2);
		deactivatedInvisibleObjects.SetActive (!_isSkill2);
		buttonFiftyCoins.interactable = _awardBlueAllow > 0;

		// The fifty-coins animator is switched off on every redraw, whether or not the button is
		// enabled.
		buttonFiftyCoins.GetComponent<Animator> ().enabled = false;
	}

	void _RenderDailyGifts(){
		// The counter picks both labels: 2 shows 150 as the daily amount and 100 as the reward
		// text. 3 leaves textRewardDaily unchanged, and 0 or any value outside 1 to 3 falls to the
		// default.
		switch (_awardBlueDailyAllow) {
		case 3:
			textDailyCoins.text = "100";
			break;
		case 2:
			textDailyCoins.text = "150";
			textRewardDaily.text = "100";
			break;
		case 1:
			textDailyCoins.text = "200";
			textRewardDaily.text = "150";
			break;
		default:
			textDailyCoins.text = "0";
			textRewardDaily.text = "200";
			break;
		}

		// The red label reads 20 only at exactly 1, while the button below is enabled for any
		// positive count.
		textDailyRedCoins.text = _awardRedDailyAllow == 1 ? "20" : "0";
		buttonDailyCoins.interactable = _awardBlueDailyAllow > 0;
		animatorDailyCoinsButton.enabled = buttonDailyCoins.interactable;
		buttonDailyRedCoins.interactable = _awardRedDailyAllow > 0;
		animatorDailyRedCoinsButton.enabled = buttonDailyRedCoins.interactable;

		// Both daily buttons must be disabled before the text switches to the tomorrow message.
		dailyGifts.text = buttonDailyCoins.interactable || buttonDailyRedCoins.interactable ? "DAILY  GIFTS" : "gifts will be updated tomorrow";
	}

	void _RenderIap(){
		buttonIap1.interactable = !_isIap1;
		buttonIap2.interactable = !_isIap2;
		buttonIap3.interactable = !_isIap3;
		imageBoughtIap1.SetActive (_isIap1);
		imageBoughtIap2.SetActive (_isIap2);
		imageBoughtIap3.SetActive (_isIap3);
	}

	void _ShowRoom(){
		// Rooms are first all hidden, then indices 0 through _currentRoom are shown, so earlier
		// rooms stay active; with _currentRoom 2, rooms 0, 1 and 2 are visible.
		for (int i=0; i<rooms.Length; i++) {
			rooms [i].SetActive (false);
		}

		buttonLeft.interactable = _currentRoom > 0;
		buttonRight.interactable = _currentRoom < rooms.Length-1;

		for (int i=0; i <= _currentRoom; i++) {
			rooms [i].SetActive (true);
		}
	}

	//SERVER QUERIES

	void _ActivateJump(){
		ServerConnector.This.API_ActivateJump ();
	}

	void _ActivateInvisible(){
		ServerConnector.This.API_ActivateInvisible ();
	}

	void _WatchVideo(){
		ServerConnector.This.API_WatchVideo ();
	}

	void _WatchVideoDaily(){
		ServerConnector.This.API_WatchVideoDaily ();
	}

	void _RedCoinsDaily(){
		ServerConnector.This.API_RedCoinsDaily ();
	}

	void _Iap(int iapNumber){
		// Earlier result panels are hidden and the loading panel shown before the request, so a
		// previous outcome is not left on screen.
		panelCompleteIap.SetActive (false);
		panelFailedIap.SetActive (false);
		panelLoadingIap.SetActive (true);
		panelBeginIap.SetActive (true);
		ServerConnector.This.API_Iap (iapNumber);
	}

	void _WatchVideoComplete(){
		if (!_watchVideo_Complete) {
			return;
		}

		_watchVideo_Complete = false;

		watchVideoAward_Info.SetActive (false);
		redCoinsDailyAward_Info.SetActive (false);
		watchVideoDailyAward_Info.SetActive (false);
		// All three award panels were hidden first, so only the one matching serverRequest shows;
		// any other request value leaves them all hidden.
		switch (serverRequest) {
		case SERVER_REQUEST.WATCH_VIDEO:
			watchVideoAward_Info.SetActive (true);
			break;
		case SERVER_REQUEST.WATCH_VIDEO_DAILY:
			watchVideoDailyAward_Info.SetActive (true);
			break;
		case SERVER_REQUEST.RED_COINS_DAILY:
			redCoinsDailyAward_Info.SetActive (true);
			break;
		}

		// System.Convert.ToInt32 throws if a value is not a numeric string.
		_awardBlueAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award blue allow"]);
		_coinsBlue = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["blue coins"]);
		_coinsRed = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["red coins"]);
		_awardBlueDailyAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award blue daily allow"]);
		_awardRedDailyAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award red daily allow"]);

		watchVideo_LoadingAward.SetActive (false);
		watchVideo_Complete.SetActive (true);
		watchVideo_Faild.SetActive (false);

		_UpdateUI ();
	}

	void _WatchVideoFaild(){
		if (!_watchVideo_Failed) {
			return;
		}

		_watchVideo_Failed = false;
		// The failure path rereads the same five values as the success path but shows the failed
		// panel instead.
		_awardBlueAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award blue allow"]);
		_coinsBlue = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["blue coins"]);
		_coinsRed = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["red coins"]);
		_awardBlueDailyAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award blue daily allow"]);
		_awardRedDailyAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award red daily allow"]);

		watchVideo_LoadingAward.SetActive (false);
		watchVideo_Complete.SetActive (false);
		watchVideo_Faild.SetActive (true);

		_UpdateUI ();
	}

	void _ActivateJumpComplete(){
		if (!_activationJump_Complete) {
			return;
		}

		_activationJump_Complete = false;
		_coinsBlue = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["blue coins"]);
		// Only the blue balance and this skill flag are reread; award counters and red coins keep
		// their previous values.
		_isSkill1 = ServerConnector.This.PlayerData ["is skill 1"] == "1";
		_UpdateUI ();
	}

	void _ActivateInvisibleComplete(){
		if (!_activationInvisible_Complete) {
			return;
		}

		_activationInvisible_Complete = false;
		_coinsRed = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["red coins"]);
		_isSkill2 = ServerConnector.This.PlayerData ["is skill 2"] == "1";
		_UpdateUI ();
	}

	void _IapComplete(){
		if (!_iap_Complete) {
			return;
		}

		_iap_Complete = false;
		_isIap1 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is iap 1"]) == 1;
		_isIap2 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is iap 2"]) == 1;
		_isIap3 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is iap 3"]) == 1;

		panelLoadingIap.SetActive (false);
		panelCompleteIap.SetActive (true);

		_UpdateUI ();
	}

	/// <summary>
	/// Unlike success, failure rereads nothing and does not redraw; it only swaps the loading panel
	/// for the failed one.
	/// </summary>
	void _IapFailed(){
		if (!_iap_Failed) {
			return;
		}

		_iap_Failed = false;

		panelLoadingIap.SetActive (false);
		panelFailedIap.SetActive (true);
	}


	//ACTIONS

	public void Action_Right(){
		// Wraps past the last room to 0; with six rooms, index 5 becomes 0. _ShowRoom disables the
		// button at the ends, so the wrap applies only when this is called by other means.
		_currentRoom = _currentRoom < (rooms.Length-1) ? _currentRoom + 1 : 0;
		_ShowRoom ();
	}

	public void Action_Left(){	
		_currentRoom = _currentRoom > 0 ? _currentRoom - 1 : rooms.Length-1;
		_ShowRoom ();
	}

	public void Action_Select(){	
		// The index is stored in GameData before the scene loads; only indices 0 to 5 load a scene
		// named after them, and any other index is stored but loads nothing.
		GameData.This.SelectedRoom = _currentRoom;
		switch (_currentRoom) {
		case 0:
			SceneManager.LoadScene ("Room 0");
			break;
		case 1:
			SceneManager.LoadScene ("Room 1");
			break;
		case 2:
			SceneManager.LoadScene ("Room 2");
			break;
		case 3:
			SceneManager.LoadScene ("Room 3");
			break;
		case 4:
			SceneManager.LoadScene ("Room 4");
			break;
		case 5:
			SceneManager.LoadScene ("Room 5");
			break;
		}
	}

	public void Action_YesQuit(){
		Application.Quit ();
	}

	public void Action_NoQuit(){
		canvasQuit.SetActive (false);
	}


	public void Action_ActivateJump(){
		_ActivateJump ();
	}

	public void Action_ActivateInvisible(){
		_ActivateInvisible ();
	}

	public void Action_WatchVideo(){
		// _WatchVideo is handed to AdsController.This.API_ShowRewardedVideo, so the server request
		// is made only if and when that controller invokes it.
		AdsController.This.API_ShowRewardedVideo (_WatchVideo);
	}

	public void Action_WatchVideoOk(){
		watchVideo_Canvas.SetActive (false);
	}

	public void Action_WatchVideoDaily(){
		AdsController.This.API_ShowRewardedVideo (_WatchVideoDaily);
	}

	public void Action_RedCoinsDaily(){
		AdsController.This.API_ShowRewardedVideo (_RedCoinsDaily);
	}

	public void Action_Iap(int iapNumber){
		// Tiers block downward: owning tier 3 blocks every purchase, and owning tier 2 blocks
		// tiers 1 and 2 but not 3. Numbers outside 1 to 3 skip every check and go straight to
		// _Iap.
		switch (iapNumber) {
		case 1:
			if (_isIap1 || _isIap2 || _isIap3) {
				return;
			}
			break;
		case 2:
			if (_isIap2 || _isIap3) {
				return;
			}
			break;
		case 3:
			if (_isIap3) {
				return;
			}
			break;
		}
		_Iap (iapNumber);
	}

	public void Action_Sound(){
		// go_AudioMenu's active state and the button sprite follow the new GameData.This.IsAudio
		// value.
		if (GameData.This.IsAudio) {
			GameData.This.IsAudio = false;
			go_AudioMenu.SetActive (false);
			buttonAudio.image.sprite = spriteAudioOff;
		} else {
			GameData.This.IsAudio = true;
			go_AudioMenu.SetActive (true);
			buttonAudio.image.sprite = spriteAudioOn;
		}
	}




	//API
	public void API_Init(){
		_awardBlueAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award blue allow"]);
		_awardBlueDailyAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award blue daily allow"]);
		_awardRedDailyAllow = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["award red daily allow"]);
		_coinsBlue = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["blue coins"]);
		_coinsRed = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["red coins"]);
		lastOpenedLevel = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["last opened level"]);
		_isSkill1 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is skill 1"]) == 1;
		_isSkill2 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is skill 2"]) == 1;
		_costSkill1 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["cost skill 1"]);
		_costSkill2 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["cost skill 2"]);
		_isIap1 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is iap 1"]) == 1;
		_isIap2 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is iap 2"]) == 1;
		_isIap3 = System.Convert.ToInt32 (ServerConnector.This.PlayerData ["is iap 3"]) == 1;


		// On first launch the intro image shows and go_AudioMenu stays off whatever
		// GameData.This.IsAudio holds, and the button sprite is not set; writing false sends later
		// calls to the else branch.
		if (IsFirstLaunch) {
			imageIsFirstLaunch.SetActive (true);
			go_AudioMenu.SetActive (false);
			IsFirstLaunch = false;
		} else {
			if (GameData.This.IsAudio) {
				go_AudioMenu.SetActive (true);
				buttonAudio.image.sprite = spriteAudioOn;
			} else {
				go_AudioMenu.SetActive (false);
				buttonAudio.image.sprite = spriteAudioOff;
			}
		}


		// A stored room beyond the array is clamped to the last index and saved back; with six
		// rooms a stored 7 becomes 5.
		if (GameData.This.SelectedRoom >= rooms.Length) {
			GameData.This.SelectedRoom = rooms.Length - 1;
			_currentRoom = rooms.Length - 1;
		} else {
			_currentRoom = GameData.This.SelectedRoom;
		}
		_UpdateUI ();
	}

	/// <summary>
	/// Completion callbacks only raise a flag; the reread and redraw happen in the next Update.
	/// </summary>
	public void API_ActivationJumpComplete(){
		_activationJump_Complete = true;
	}

	public void API_ActivationInvisibleComplete(){
		_activationInvisible_Complete = true;
	}

	/// <summary>
	/// Each Begin method records the request kind and opens the shared canvas in its loading state;
	/// the three differ only in the value of serverRequest.
	/// </summary>
	public void API_WatchVideoBegin(){
		serverRequest = SERVER_REQUEST.WATCH_VIDEO;

		watchVideo_LoadingAward.SetActive (true);
		watchVideo_Complete.SetActive (false);
		watchVideo_Faild.SetActive (false);

		watchVideo_Canvas.SetActive (true);
	}

	public void API_WatchVideoComplete(){
		_watchVideo_Complete = true;
	}

	public void API_WatchVideoFaild(){
		_watchVideo_Failed = true;
	}

	public void API_WatchVideoDailyBegin(){
		serverRequest = SERVER_REQUEST.WATCH_VIDEO_DAILY;

		watchVideo_LoadingAward.SetActive (true);
		watchVideo_Complete.SetActive (false);
		watchVideo_Faild.SetActive (false);

		watchVideo_Canvas.SetActive (true);
	}

	/// <summary>
	/// Daily and plain video results share one flag and are told apart by serverRequest.
	/// </summary>
	public void API_WatchVideoDailyComplete(){
		_watchVideo_Complete = true;
	}

	public void API_WatchVideoDailyFaild(){
		_watchVideo_Failed = true;
	}

	public void API_RedCoinsDailyBegin(){
		serverRequest = SERVER_REQUEST.RED_COINS_DAILY;

		watchVideo_LoadingAward.SetActive (true);
		watchVideo_Complete.SetActive (false);
		watchVideo_Faild.SetActive (false);

		watchVideo_Canvas.SetActive (true);
	}

	public void API_RedCoinsDailyComplete(){
		_watchVideo_Complete = true;
	}

	public void API_RedCoinsDailyFaild(){
		_watchVideo_Failed = true;
	}

	/// <summary>
	/// Consumed by _IapComplete, which rereads all three purchase flags and shows the complete
	/// panel.
	/// </summary>
	public void API_IapComplete(){
		_iap_Complete = true;
	}

	public void API_IapFailed(){
		_iap_Failed = true;
	}
}
