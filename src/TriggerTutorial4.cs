/*
 * On the player's entry, opens tutorial panel 4 and takes away the jump button and arrow controls.
 * The trigger then switches itself off so it works once, and Action_Ok4 or TriggerTutorial4Off
 * restores the controls.
 */
using UnityEngine;

public class TriggerTutorial4 : MonoBehaviour {

  public GameObject tutorial;
  public GameObject tutorialInfo4;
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
    tutorialInfo4.SetActive(true);
    buttonJump.SetActive(false);
    _tba.OnRelease_IE(0);
    _tba.gameObject.SetActive(false);

    gameObject.SetActive(false);
  }
}
