/*
 * Opens tutorial panel 5 for the player and hides the jump button and arrow controls. The trigger
 * deactivates itself to run once, and Action_Ok5 in UserInterface_Tutorial brings the controls
 * back.
 */
using UnityEngine;

public class TriggerTutorial5 : MonoBehaviour {

  public GameObject tutorial;
  public GameObject tutorialInfo5;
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
    tutorialInfo5.SetActive(true);
    buttonJump.SetActive(false);
    _tba.OnRelease_IE(0);
    _tba.gameObject.SetActive(false);

    gameObject.SetActive(false);
  }
}
