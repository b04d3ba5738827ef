/*
 * On the player's entry, it shows the wall and the boss and switches itself off, so it fires only
 * once.
 */
using UnityEngine;

public class WallBlockTrigger : MonoBehaviour 
{
	public GameObject wall;
	public GameObject boss;

	private void OnTriggerEnter2D(Collider2D collision) 
	{
		if(collision.tag != "Player")
			return;

		wall.SetActive(true);
		boss.SetActive(true);
		gameObject.SetActive(false);
	}
}
