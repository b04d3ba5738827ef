/*
 * Scene controller for room 0, reachable through a static This set in Awake. It counts kills and
 * shows the receiving canvas once three are reached. Reward results come in through the API_
 * methods, which only store the awards and raise flags. Update then clears each flag and runs the
 * matching canvas and audio change on the next frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Room0 : MonoBehaviour 
{
	static Room0 _this;
	/// <summary>
	/// Holds the most recently awakened Room0; other scripts check it for null before use.
	/// </summary>
	public static Room0 This{get{return _this;}}

	public GameObject receivingCanvas;
	public GameObject failedReceivingCanvas;
	public GameObject canvasComplete;
	public GameObject doubleCanvas;
	public GameObject failedDoubleCanvas;

	public GameObject audioGame;
	public GameObject audioWin;

	private int _killed;
	private int _blueAward;
	/// <summary>
	/// Both API setters write these fields, so the values from the latest call are used.
	/// </summary>
	private int _redAward;

	private bool _isGetLevelCoinsComplete;
	private bool _isGetLevelCoinsFailed;
	private bool _isDoubleLevelCoinsComplete;
	private bool _isDoubleLevelCoinsFailed;

	void Awake()
	{
		_this = this;
		_killed = 0;
	}

	void Update() 
	{
		// Each flag is cleared before its handler runs, so one API call produces one UI change;
		// when several are set in a frame they run in this order.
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

	void _GetLevelCoinsComplete()
	{
		receivingCanvas.SetActive(false);
		failedReceivingCanvas.SetActive(false);
		canvasComplete.SetActive(true);
		// Activates the complete canvas before passing the awards to its CanvasComplete component.
		canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
		audioGame.SetActive(false);
		audioWin.SetActive(true);
	}

	void _GetLevelCoinsFailed()
	{
		failedReceivingCanvas.SetActive(true);
	}

	void _DoubleLevelCoinsComplete()
	{
		doubleCanvas.SetActive(false);
		failedDoubleCanvas.SetActive(false);
		// Marks the video as watched and then re-sends the awards.
		canvasComplete.GetComponent<CanvasComplete>().API_WatchedVideo();
		canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
	}

	void _DoubleLevelCoinsFailed()
	{
		failedDoubleCanvas.SetActive(true);
	}

	public void Killed()
	{
		_killed++;
		// Uses >= rather than ==, so a fourth or later kill activates the canvas again.
		if(_killed >= 3)
		{
			OpenReceivingCanvas();
		}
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
