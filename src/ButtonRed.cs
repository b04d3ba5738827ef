/*
 * Blinks the button between two reds while it waits, and on a player hit starts its own Animator
 * and the wall Animator and switches on every enemy object.
 */
using UnityEngine;

public class ButtonRed : MonoBehaviour
{
    public Animator blockWallAnimator;
    public GameObject[] enemyes;
    
    private bool _isRed;
    private MeshRenderer _meshRenderer;
    private Animator _animator;
    
    private void Awake()
    {
        _isRed = true;
        _meshRenderer = GetComponent<MeshRenderer>();
        _meshRenderer.material.color = Color.red;
        _animator = GetComponent<Animator>();
        
        // With a 0.1 s delay and repeat, the colour changes ten times per second.
        InvokeRepeating("_Blink", 0.1f, 0.1f);
    }

    private void _Blink()
    {
        // _isRed starts true, so at 0.1 s the colour becomes the darker red and the flag turns
        // false; at 0.2 s it goes back to full red.
        _meshRenderer.material.color = _isRed ? new Color(0.7f, 0f, 0f) : Color.red;
        _isRed = !_isRed;
    }
    
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if ( collision.gameObject.tag != "Player" ) return;
        
        _animator.enabled = true;
        blockWallAnimator.enabled = true;
        
        // Nothing here stops the blinking, so it keeps running after the press.
        for ( int i = 0; i < enemyes.Length; i++ )
        {
            enemyes[i].SetActive(true);
        }
    }
    
}
