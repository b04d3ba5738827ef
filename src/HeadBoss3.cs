/*
 * A head is destroyed together with the "Stone On Boss" object that hits it, but only when its
 * headIndex equals the static countHeads.
 */
using UnityEngine;

public class HeadBoss3 : MonoBehaviour {

  static public int countHeads = 5;
    
  public int headIndex;

  void OnCollisionEnter2D(Collision2D collision) {
    if (collision.gameObject.tag != "Stone On Boss") {
      return;
    }
    if (headIndex == countHeads) {
      Destroy(collision.gameObject);
      Destroy(gameObject);
    }
  }
}
