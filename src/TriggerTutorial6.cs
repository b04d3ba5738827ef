/*
 * On the player's entry, shows tutorial panel 6, hides the jump button and arrow controls, and
 * stops enemyFlyingA by setting its speed to 0. The trigger then disables itself, and Action_Ok6
 * restarts the enemy.
 */
using UnityEngine;

public class TriggerTutorial6 : MonoBehaviour {

  public GameObject tutorial;
  public GameObject tutorialInfo6;
  public GameObject buttonJump;

  public Enemy_FlyingA enemyFlyingA;

  Touch_BTN_Arrows _tba;

  void Awake() {
    _tba = FindObjectOfType<Touch_BTN_Arrows>();
  }

  void OnTriggerEnter2D(Collider2D other) {
    if (other.tag != "Player") {
      return;
    }

    tutorial.SetActive(true);
    tutorialInfo6.SetActive(true);
    buttonJump.SetActive(false);
    _tba.OnRelease_IE(0);
    _tba.gameObject.SetActive(false);
    enemyFlyingA.speed = 0;

    gameObject.SetActive(false);
  }
}
