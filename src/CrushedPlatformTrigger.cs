/*
 * Starts the assigned platform Animator when any 2D collider enters, with no tag check.
 */
using UnityEngine;

public class CrushedPlatformTrigger : MonoBehaviour {

  public Animator animatorCrushedPlatform;

  void OnTriggerEnter2D(Collider2D collision) {
    animatorCrushedPlatform.enabled = true;
  }

}
