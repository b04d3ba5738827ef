/*
 * Kills the player on any collision with this object.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
	NinjaMovementScript PlayerScript;

	void Awake()
	{
		GameObject playerOBJ = GameObject.FindGameObjectWithTag("Player");
		if(playerOBJ != null)
		{
			// Cached here; if no player exists at Awake, the collision handler looks one up
			// instead.
			PlayerScript = playerOBJ.GetComponent<NinjaMovementScript>();
		}
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag == "Player")
		{
			// Falls back to a fresh tag lookup when nothing was cached, and does nothing if no
			// player is found.
			if(PlayerScript == null)
			{
				GameObject playerOBJ = GameObject.FindGameObjectWithTag("Player");
				if(playerOBJ != null)
				{
					playerOBJ.GetComponent<NinjaMovementScript>().API_NinjaDies();
				}
			}
			else
			{
				PlayerScript.API_NinjaDies();
			}
		}
	}
}
