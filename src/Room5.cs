/*
 * Level controller exposed through the static This, which CanvasComplete checks to pick this
 * room's saved stars. The API calls store the awards and set flags, and Update clears each flag
 * and then shows or hides the canvases and swaps the music, so the work runs one frame later, once
 * per call. Killed counts defeats and opens the reward canvas from the fifth.
 */
using UnityEngine;

public class Room5 : MonoBehaviour 
{
	private static Room5 _this;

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

	public static Room5 This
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
		// OnEnable of CanvasComplete has already run at this point, so these amounts are not
		// overwritten by it.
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
		// Marks the video as watched and shows the doubled amounts, which replace the earlier
		// ones.
		canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
	}

	private void _DoubleLevelCoinsFailed()
	{
		failedDoubleCanvas.SetActive(true);
	}

	public void Killed()
	{
		_killed ++;	
		// Each kill from the fifth on reaches this call; activating an already active canvas has
		// no further effect.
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

	public void API_DoubleLevelCoinsFailed()
	{
		_isDoubleLevelCoinsFailed = true;
	}
}
