/*
 * A red coin pickup that counts once for the player, hides its sprite, plays particles and
 * destroys itself one second later.
 */
using UnityEngine;

public class RedCoin : MonoBehaviour {

	public GameObject sprite;
	public ParticleSystem particle;
	
	private bool _isCollected;
	
	///////////////////////////////////////////////////////////////////	
	private void OnTriggerEnter2D(Collider2D coll) 
	{
		// Guards against a second trigger from counting the coin again before it is destroyed.
		if(_isCollected)
			return;
		
		NinjaMovementScript ninja = coll.GetComponent<NinjaMovementScript>();
		if(!ninja)
			return;
		
		_isCollected = true;
		
		sprite.SetActive(false);
		particle.Emit(10);
		// The one-second delay leaves time for the particles to show before removal.
		Invoke("_DestroyObject", 1f);
		
		ninja.API_CollectedRedCoin();
	}
	
	///////////////////////////////////////////////////////////////////	
	private void _DestroyObject()
	{
		Destroy(gameObject);
	}
	/////////////////////////////////////////////////////////////////// 


}
