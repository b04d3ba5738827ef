using UnityEngine;

/// <summary>
/// Holds the button handlers that close the tutorial panels opened by the TriggerTutorial scripts.
/// Each Action_OkN hides the shared tutorial container along with panel N. Most handlers also
/// restore the arrow controls and jump button that the triggers hid.
/// </summary>
public class UserInterface_Tutorial : MonoBehaviour {

  public GameObject buttonJump;

  public GameObject tutorial;
  public GameObject tutorial1;
  public GameObject tutorial2;
  public GameObject tutorial3;
  public GameObject tutorial4;
  public GameObject tutorial5;
  public GameObject tutorial6;
  public GameObject tutorial7;

  public Enemy_FlyingA enemyFlyingAtutorial6;

  Touch_BTN_Arrows _tba;

  /// <summary>
  /// The lookup happens once in Awake. FindObjectOfType ignores inactive objects, so a fresh lookup
  /// after a trigger deactivated the controls would return null.
  /// </summary>
  void Awake() {
    _tba = FindObjectOfType<Touch_BTN_Arrows>();
  }

  /// <summary>
  /// Unlike the other handlers, this one leaves the arrow controls and jump button untouched,
  /// because no trigger shown here hides them for panel 1.
  /// </summary>
  public void Action_Ok1() {
    tutorial.SetActive(false);
    tutorial1.SetActive(false);
  }

  public void Action_Ok2() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial2.SetActive(false);
  }

  /// <summary>
  /// Does exactly what Action_Ok2 does, so both buttons close panel 2 the same way.
  /// </summary>
  public void Action_Jump2() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial2.SetActive(false);
  }

  public void Action_Ok3() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial3.SetActive(false);
  }

  public void Action_Ok4() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial4.SetActive(false);
  }

  public void Action_Ok5() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial5.SetActive(false);
  }

  public void Action_Ok6() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial6.SetActive(false);
    // Restarts the enemy that TriggerTutorial6 froze at speed 0, now moving at speed 1.
    enemyFlyingAtutorial6.speed = 1;
  }

  public void Action_Ok7() {
    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorial7.SetActive(false);
  }
}
