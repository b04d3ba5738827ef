/*
 * When the player enters, shows tutorial panel 3 and hides the jump button and arrow controls. The
 * trigger then deactivates itself so it fires only once, and UserInterface_Tutorial.Action_Ok3
 * restores the controls.
 */
using UnityEngine;

public class TriggerTutorial3 : MonoBehaviour {

  public GameObject tutorial;
  public GameObject tutorialInfo3;
  public GameObject buttonJump;

  Touch_BTN_Arrows _tba;

  void Awake() {
    _tba = FindObjectOfType<Touch_BTN_Arrows>();
  }

  void OnTriggerEnter2D(Collider2D other) {
    if (other.tag != "Player") {
      return;
    }

    tutorial.SetActive(true);
    tutorialInfo3.SetActive(true);
    buttonJump.SetActive(false);
    _tba.OnRelease_IE(0);
    _tba.gameObject.SetActive(false);

    gameObject.SetActive(false);
  }
}
