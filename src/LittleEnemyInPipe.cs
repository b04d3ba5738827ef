/*
 * Turns on the next enemy from the list in order, then hides this object; the index moves on only
 * when that entry is not null.
 */
using UnityEngine;

public class LittleEnemyInPipe : MonoBehaviour 
{

	public GameObject[] littleEnemies;
	private int _currentLittleEnemy = 0;

	void _SwitchOnLittleEnemy()
	{
		if(littleEnemies[_currentLittleEnemy] != null)
		{
			littleEnemies[_currentLittleEnemy].SetActive(true);
			_currentLittleEnemy ++;
		}
		gameObject.SetActive(false); 
	}

	
}
