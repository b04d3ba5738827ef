/*
 * Spawns one copy of the enemy prefab at a set transform when any collider enters. After that it
 * does nothing until isCanRestart is set true again.
 */
using UnityEngine;

public class TriggerEnemyRestart : MonoBehaviour 
{
	public bool isCanRestart;
	public Transform transformToRestart;
	public GameObject prefabEnemy;

	private void OnTriggerEnter2D(Collider2D collision) 
	{
		if(!isCanRestart)
			return;

		Instantiate(prefabEnemy, transformToRestart.position, Quaternion.Euler(transformToRestart.rotation.eulerAngles));
		isCanRestart = false;
	}
}
