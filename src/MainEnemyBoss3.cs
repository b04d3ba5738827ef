/*
 * Runs a boss that wakes when the player is within 20 units and then moves straight toward them
 * each physics step. Each iDied call credits a kill, then frees the next enemy in nextEnemyArray:
 * it is activated, unparented and its rotation reset. When the last entry has been released, the
 * boss marks itself dead and is destroyed. The half-second distance check turns the awake state
 * and the particle trail on and off.
 */
using UnityEngine;

public class MainEnemyBoss3 : MonoBehaviour 
{ 
	public float speed;
	public GameObject[] nextEnemyArray;
	public ParticleSystem ParticleTrail;

	private int _currentEnemy = 0;
	private NinjaMovementScript PlayerScript;
	private bool EnemyAwake;
	private bool EnemyDead;

	private float AwakeDistance = 20f;

	void Start () {

		GameObject TargetObject = GameObject.FindGameObjectWithTag("Player");
		if(TargetObject != null)
		{
			PlayerScript = TargetObject.GetComponent<NinjaMovementScript>();
		}
		InvokeRepeating("CheckPlayerDistance", .5f, .5f);
		ParticleTrail.emissionRate = 0;
	}
	
	void FixedUpdate() 
	{
		// The player is looked up again each step until found, so the boss still works if the
		// player appears after Start.
		if(PlayerScript == null)
		{
			GameObject TargetObject = GameObject.FindGameObjectWithTag("Player");
			if(TargetObject != null)
				PlayerScript = TargetObject.GetComponent<NinjaMovementScript>();
		}
		// Velocity is cleared so physics never moves the boss; only MoveTowards does.
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		if(EnemyAwake && !EnemyDead && !PlayerScript.Invisible)
		{
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, PlayerScript.transform.position, step);
		}
	}

	void iDied()
	{
		PlayerScript.NinjaKilledEnemy();
		nextEnemyArray[_currentEnemy].SetActive(true);
		// Unparenting keeps the freed enemy in place once the boss is destroyed.
		nextEnemyArray[_currentEnemy].transform.parent = null;
		nextEnemyArray[_currentEnemy].transform.rotation = Quaternion.Euler(0, 0, 0);
		_currentEnemy ++;
		// With three entries, the third call raises the index to 3 and the boss is removed.
		if(_currentEnemy == nextEnemyArray.Length)
		{
			EnemyDead = true;
			Destroy(gameObject);
		}

	}

	void CheckPlayerDistance()
	{
		if(PlayerScript == null) PlayerScript = FindObjectOfType<NinjaMovementScript>();
		else
		{
			if(Vector3.Distance(transform.position, PlayerScript.transform.position) <= AwakeDistance && !EnemyAwake)
			{
				EnemyAwake = true;
				ParticleTrail.emissionRate = 15;
			}
			
			if(Vector3.Distance(transform.position, PlayerScript.transform.position) > AwakeDistance && EnemyAwake)
			{
				EnemyAwake = false;
				ParticleTrail.emissionRate = 0;
			}
		}
	}
}
