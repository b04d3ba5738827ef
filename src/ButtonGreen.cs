/*
 * When the player collides with it, switches on every object in activatedObjects, starts the
 * button's own Animator, hides door1 and starts the second door's Animator.
 */
using UnityEngine;

public class ButtonGreen : MonoBehaviour
{
    public GameObject door1;
    public Animator animatorDoor2;
    public GameObject[] activatedObjects;
    
    private Animator _animator;
   
    
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
    
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Every other colliding object is ignored; the steps below run again on each later player
        // collision.
        if ( collision.gameObject.tag != "Player" ) return;

        for ( int i = 0; i < activatedObjects.Length; i++ )
        {
            activatedObjects[i].SetActive(true);
        }
        
        _animator.enabled = true;
        door1.SetActive(false);
        animatorDoor2.enabled = true;
    }
}
