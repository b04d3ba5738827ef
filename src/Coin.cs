/*
 * Pickup that counts once, only for the ninja. It hides its sprite, emits ten particles, notifies
 * the ninja and destroys itself a second later.
 */
using UnityEngine;

public class Coin : MonoBehaviour 
{
	private bool _isCollected;
	public GameObject sprite;
	public ParticleSystem particle;

	private void OnTriggerEnter2D(Collider2D coll) 
	{
		if(_isCollected)
			return;
		
		NinjaMovementScript ninja = coll.GetComponent<NinjaMovementScript>();
		if(!ninja)
			return;
		
		_isCollected = true;
		sprite.SetActive(false);
		particle.Emit(10);
		Invoke("_DestroyObject", 1f);
		ninja.API_CollectedCoin();
	}

	private void _DestroyObject()
	{
		Destroy(this.gameObject);
	}
}
