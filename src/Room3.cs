/*
 * Controls the boss room's end of level. Awake resets the shared HeadBoss3 head count, and a
 * single Killed call puts out every fire and opens the receiving canvas. The coin and doubling
 * callbacks follow the same pattern as Room1 and Room2: the API_ methods store the awards and set
 * a flag, and Update runs the handler once. This returns the instance from the latest Awake.
 */
using UnityEngine;

public class Room3 : MonoBehaviour {

  static Room3 _this;
  public GameObject receivingCanvas;
  public GameObject failedReceivingCanvas;
  public GameObject canvasComplete;
  public GameObject doubleCanvas;
  public GameObject failedDoubleCanvas;
  public GameObject audioGame;
  public GameObject audioWin;
  public GameObject[] fires;

  int _blueAward;
  int _redAward;

  bool _isGetLevelCoinsComplete;
  bool _isGetLevelCoinsFailed;

  bool _isDoubleLevelCoinsComplete;
  bool _isDoubleLevelCoinsFailed;

  public static Room3 This { get { return _this; } }

  void Awake() {
    _this = this;

    // countHeads is static, so it keeps its value across scene loads; resetting it here restores
    // the starting value each time the room loads.
    HeadBoss3.countHeads = 5;
  }

  /// <summary>
  /// Each consumed flag is cleared before its handler is called, so the handler fires once per API
  /// call; all four are checked every frame.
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

  void _DoubleLevelCoinsComplete() {
    doubleCanvas.SetActive(false);
    failedDoubleCanvas.SetActive(false);
    canvasComplete.GetComponent<CanvasComplete>().API_WatchedVideo();
    canvasComplete.GetComponent<CanvasComplete>().API_SetInfo(_blueAward, _redAward);
  }

  void _DoubleLevelCoinsFailed() {
    failedDoubleCanvas.SetActive(true);
  }

  /// <summary>
  /// There is no kill counter here: the first call hides every object in fires (none if the array
  /// is empty) and opens the receiving canvas.
  /// </summary>
  public void Killed() {
    for (int i = 0; i < fires.Length; i++) {
      fires[i].SetActive(false);
    }
    OpenReceivingCanvas();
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
