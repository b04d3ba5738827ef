/*
 * Base class for UI screens, which fill in set-up, localisation and Escape handling.
 */
using UnityEngine;

public abstract class UserInterface : MonoBehaviour
{
    private void Awake()
    {
        // Set-up runs before the first localisation, so _Localize can use what _Init prepares.
        _Init();
        _Localize();
    }
    
    protected void Update()
    {
        // Отслеживание нажатия кнопки Back на Android
        if ( Input.GetKeyUp(KeyCode.Escape ) )
        {
            _OnEscape();
        }
    }
    
    /// <summary>
    /// Public entry point so other code can redo localisation, for example after the language
    /// changes.
    /// </summary>
    public void API_Localize()
    {
        _Localize();
    }

    protected abstract void _Init();
    protected abstract void _Localize();
    protected abstract void _OnEscape();
}
