/*
 * Per-level controller reached through the static This, which CanvasComplete checks to tell which
 * room is loaded. The API methods only store the awards and raise a flag; the next Update clears
 * each flag and does the canvas and audio work, so each call acts once. Killed counts defeats and
 * opens the reward canvas at five.
 */
using UnityEngine;

public class Room4 : MonoBehaviour 
{
	private static Room4 _this;

	public GameObject receivingCanvas;
	public GameObject failedReceivingCanvas;
	public GameObject canvasComplete;
	public GameObject doubleCanvas;
	public GameObject failedDoubleCanvas;
	public GameObject audioGame;
	public GameObject audioWin;

	private int _killed;
	private int _blueAward;
	private int _redAward;
	private bool _isGetLevelCoinsComplete;
	private bool _isGetLevelCoinsFailed;
	private bool _isDoubleLevelCoinsComplete;
	private bool _isDoubleLevelCoinsFailed;

	public static Room4 This
	{
		get
		{
			return _this;
		}
	}
	
	private void Awake() 
	{
		_this = this;
		_killed = 0;
	}

	private void Update() 
	{
		if(_isGetLevelCoinsComplete)
		{
			_isGetLevelCoinsComplete = false;
			_GetLevelCoinsComplete();
		}

		if(_isGetLevelCoinsFailed)
		{
			_isGetLevelCoinsFailed = false;
			_GetLevelCoinsFailed();
		}

		if(_isDoubleLevelCoinsComplete)
		{
			_isDoubleLevelCoinsComplete = false;
			_DoubleLevelCoinsComplete();
		}

		if(_isDoubleLevelCoinsFailed)
		{
			_isDoubleLevelCoinsFailed = false;
			_DoubleLevelCoinsFailed();
		}
	}

	private void _GetLevelCoinsComplete()
	{
		receivingCanvas.SetActive(false);
		failedReceivingCanvas.SetActive(false);
		canvasComplete.SetActive(true);
		// The rewards are set after SetActive(true), whose OnEnable has already run, so the screen
		// shows the amounts just stored.
		canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
		
		audioGame.SetActive(false);
		audioWin.SetActive(true);
	}

	private void _GetLevelCoinsFailed()
	{
		failedReceivingCanvas.SetActive(true);
	}

	private void _DoubleLevelCoinsComplete()
	{
		doubleCanvas.SetActive(false);
		failedDoubleCanvas.SetActive(false);
		canvasComplete.GetComponent<CanvasComplete>().API_WatchedVideo();
		// Runs after a doubled award arrives, so these amounts replace the ones shown earlier.
		canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
	}

	private void _DoubleLevelCoinsFailed()
	{
		failedDoubleCanvas.SetActive(true);
	}

	public void Killed()
	{
		_killed ++;	
		// Because the check uses >=, each kill past the fifth calls the canvas open again;
		// SetActive(true) on an active object changes nothing.
		if(_killed >= 5)
			OpenReceivingCanvas();
	}

	public void OpenReceivingCanvas()
	{
		receivingCanvas.SetActive(true);
	}

	public void API_GetLevelCoinsComplete(int blueAward, int redAward)
	{
		_blueAward = blueAward;
		_redAward = redAward;
		_isGetLevelCoinsComplete = true;
	}

	public void API_GetLevelCoinsFailed()
	{
		_isGetLevelCoinsFailed = true;
	}

	public void API_DoubleLevelCoinsComplete(int blueAward, int redAward)
	{
		_blueAward = blueAward;
		_redAward = redAward;
		_isDoubleLevelCoinsComplete = true;
	}

	public void API_DoubleLevelCoinsFailed ()
	{
		_isDoubleLevelCoinsFailed = true;
	}
}
