/*
 * Deactivates blockOut as soon as any 2D collider enters, whatever its tag.
 */
using UnityEngine;

public class TriggerBoss : MonoBehaviour {

  public GameObject blockOut;

  void OnTriggerEnter2D(Collider2D collision) {
    blockOut.SetActive(false);
  }
}
