/*
 * On player contact, enables both this object's animator and the cap's animator; nothing here
 * turns them off again.
 */
using UnityEngine;

public class PipeButton : MonoBehaviour 
{
	Animator _animator;
	public Animator capAnimator;

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			_animator.enabled = true;
			capAnimator.enabled = true;
		}
	}
}
