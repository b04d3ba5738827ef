/*
 * Starts the moving platform when the player touches this object; it never stops it again.
 */
using UnityEngine;

public class WaitForPlayer : MonoBehaviour 
{
	public MovingPlatform mp;

	private void OnCollisionEnter2D(Collision2D collision) 
	{
		if(collision.gameObject.tag != "Player")
			return;

		mp.enabled = true;
	}
}
