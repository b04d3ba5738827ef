/*
 * Works like the other red button's blink and press, but a player hit starts only this button's
 * Animator and then switches on every fire object before every enemy object.
 */
using UnityEngine;

public class ButtonRed2 : MonoBehaviour
{
    public GameObject[] enemyes;
    public GameObject[] fires;
    
    private bool _isRed;
    private MeshRenderer _meshRenderer;
    private Animator _animator;
    
    /// <summary>
    /// Sets full red first and sets the flag, so the first _Blink call always switches to the
    /// darker shade.
    /// </summary>
    private void Awake()
    {
        _isRed = true;
        _meshRenderer = GetComponent<MeshRenderer>();
        _meshRenderer.material.color = Color.red;
        _animator = GetComponent<Animator>();
        
        // The method is found by its name string, so renaming _Blink without changing this text
        // stops the blinking.
        InvokeRepeating("_Blink", 0.1f, 0.1f);
    }

    private void _Blink()
    {
        _meshRenderer.material.color = _isRed ? new Color(0.7f, 0f, 0f) : Color.red;
        _isRed = !_isRed;
    }
    
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Any collider that is not tagged Player leaves the button untouched.
        if ( collision.gameObject.tag != "Player" ) return;
        
        _animator.enabled = true;
        
        for ( int i = 0; i < fires.Length; i++ )
        {
            fires[i].SetActive(true);
        }
        
        for ( int i = 0; i < enemyes.Length; i++ )
        {
            enemyes[i].SetActive(true);
        }
    }
    
}
