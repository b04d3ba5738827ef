/*
 * Runs the end-of-level flow for the first room: once enough Killed calls arrive, the receiving
 * canvas opens, and the outcome of the coin-granting and doubling requests comes back through the
 * API_ methods. Those methods only store the awards and raise a flag. Update consumes each flag on
 * the next frame and runs the matching handler, so all UI and audio switching happens inside
 * Update. The static This exposes whichever instance ran Awake last.
 */
using UnityEngine;

public class Room1 : MonoBehaviour {

  static Room1 _this;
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

  public static Room1 This { get { return _this; } }

  void Awake() {
    _this = this;

    _killed = 0;

  }

  /// <summary>
  /// Each flag is cleared before its handler runs, so one API call produces one handler run;
  /// several flags set in the same frame all run, in this order.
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
    // The awards are passed in after the canvas is activated, so CanvasComplete receives them with
    // its object already active.
    canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
    audioGame.SetActive(false);
    audioWin.SetActive(true);
  }

  void _GetLevelCoinsFailed() {
    failedReceivingCanvas.SetActive(true);
  }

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
    // Because the check is >= 5, every kill after the fifth calls OpenReceivingCanvas again; for
    // example, kills 5, 6 and 7 each reactivate the canvas.
    if (_killed >= 5) {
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
