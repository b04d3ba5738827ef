/*
 * Handles the second room's end of level in the same way as Room1, with the same flag handoff. The
 * API_ callbacks record the awards and set a flag, Update runs the matching handler once on the
 * following frame, and This points at the last instance that ran Awake. The room needs six Killed
 * calls before the receiving canvas appears.
 */
using UnityEngine;

public class Room2 : MonoBehaviour {

  static Room2 _this;
  public GameObject receivingCanvas;
  public GameObject failedReceivingCanvas;
  public GameObject canvasComplete;
  public GameObject doubleCanvas;
  public GameObject failedDoubleCanvas;
  public GameObject audioGame;
  public GameObject audioWin;

  int _killed;

  int _blueAward;
  int _redAward;

  bool _isGetLevelCoinsComplete;
  bool _isGetLevelCoinsFailed;

  bool _isDoubleLevelCoinsComplete;
  bool _isDoubleLevelCoinsFailed;

  public static Room2 This { get { return _this; } }

  void Awake() {
    _this = this;

    _killed = 0;

  }

  /// <summary>
  /// Flags are reset before dispatch, so a handler that raises another flag is picked up on the
  /// next frame and not lost; the four checks always run in this fixed order.
  /// </summary>
  void Update() {

    if (_isGetLevelCoinsComplete) {
      _isGetLevelCoinsComplete = false;
      _GetLevelCoinsComplete();
    }
    if (_isGetLevelCoinsFailed) {
      _isGetLevelCoinsFailed = false;
      _GetLevelCoinsFailed();
    }

    if (_isDoubleLevelCoinsComplete) {
      _isDoubleLevelCoinsComplete = false;
      _DoubleLevelCoinsComplete();
    }
    if (_isDoubleLevelCoinsFailed) {
      _isDoubleLevelCoinsFailed = false;
      _DoubleLevelCoinsFailed();
    }

  }

  void _GetLevelCoinsComplete() {
    receivingCanvas.SetActive(false);
    failedReceivingCanvas.SetActive(false);
    canvasComplete.SetActive(true);
    canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
    audioGame.SetActive(false);
    audioWin.SetActive(true);
  }

  void _GetLevelCoinsFailed() {
    failedReceivingCanvas.SetActive(true);
  }

  /// <summary>
  /// In the doubling path, the canvas is told about the watched video first and then gets the new
  /// award values, so it shows the doubled totals.
  /// </summary>
  void _DoubleLevelCoinsComplete() {
    doubleCanvas.SetActive(false);
    failedDoubleCanvas.SetActive(false);
    canvasComplete.GetComponent<CanvasComplete>().API_WatchedVideo();
    canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
  }

  void _DoubleLevelCoinsFailed() {
    failedDoubleCanvas.SetActive(true);
  }

  public void Killed() {
    _killed++;
    // For example, the sixth call raises _killed to 6 and opens the canvas, and later calls reopen
    // it.
    if (_killed >= 6) {
      OpenReceivingCanvas();
    }
  }

  public void OpenReceivingCanvas() {
    receivingCanvas.SetActive(true);
  }


  public void API_GetLevelCoinsComplete(int blueAward, int redAward) {
    _blueAward = blueAward;
    _redAward = redAward;
    _isGetLevelCoinsComplete = true;
  }

  public void API_GetLevelCoinsFailed() {
    _isGetLevelCoinsFailed = true;
  }

  public void API_DoubleLevelCoinsComplete(int blueAward, int redAward) {
    _blueAward = blueAward;
    _redAward = redAward;
    _isDoubleLevelCoinsComplete = true;
  }

  public void API_DoubleLevelCoinsFailed() {
    _isDoubleLevelCoinsFailed = true;
  }
}
