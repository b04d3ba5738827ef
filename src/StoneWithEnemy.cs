/*
 * When a "Stone"-tagged body hits it, this object frees the enemy from its parent, sets the
 * enemy's speed to 5 and destroys itself.
 */
using UnityEngine;

public class StoneWithEnemy : MonoBehaviour {

  public Enemy_FlyingABoss3 enemy;

  void OnCollisionEnter2D(Collision2D collision) {
    if (collision.gameObject.tag != "Stone") {
      return;
    }
    Debug.Log("TAG: " + collision.gameObject.tag);
    enemy.transform.parent = null;
    enemy.speed = 5;
    Destroy(gameObject);
  }
}
