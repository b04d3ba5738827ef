/*
 * Hides this enemy group and, when a next group is set, turns on that group and the pipe enemy.
 */
using UnityEngine;

public class LittleEnemies : MonoBehaviour {

	public GameObject nextLittleEnemies;
	public GameObject pipeEnemy;
	
	void _switchOnNext()
	{
		if(nextLittleEnemies != null)
		{
			nextLittleEnemies.SetActive(true);
			pipeEnemy.SetActive(true);
		}
		gameObject.SetActive(false); 
	}



}
