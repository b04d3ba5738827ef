/*
 * Starts a door's Animator the first time the player enters this trigger.
 */
using UnityEngine;

public class Door1Trigger : MonoBehaviour
{
    public Animator doorAnimator;
    
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if ( collision.tag != "Player" ) return;
        
        doorAnimator.enabled = true;
        // Destroying the trigger object makes sure the door is started only once.
        Destroy(gameObject);
    }
}
