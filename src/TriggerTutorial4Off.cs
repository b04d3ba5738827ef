/*
 * Undoes TriggerTutorial4 when the player enters: it brings back the arrow controls and jump
 * button and hides panel 4. The trigger stays active, so it repeats on every entry.
 */
using UnityEngine;

public class TriggerTutorial4Off : MonoBehaviour {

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

    _tba.gameObject.SetActive(true);
    buttonJump.SetActive(true);
    tutorial.SetActive(false);
    tutorialInfo4.SetActive(false);
  }
}
