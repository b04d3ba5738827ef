/*
 * On the player's first entry, it waits two seconds, then enables the boss animator and destroys
 * its own object. The _isWasHere flag blocks repeat entries during the wait.
 */
using UnityEngine;

public class TriggerStartBoss : MonoBehaviour 
{
	public Animator boss3Animator;
	private bool _isWasHere;

	private void Awake() 
	{
		_isWasHere = false;	
	}

	private void OnTriggerEnter2D(Collider2D collision) 
	{
		if(collision.gameObject.tag != "Player")
			return;

		if(_isWasHere)
			return;

		_isWasHere = true;
		Invoke("_StartBoss3", 2f);
	}

	private void _StartBoss3()
	{
		boss3Animator.enabled = true;
		Destroy(this.gameObject);
	}
}
