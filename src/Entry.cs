/*
 * Keeps a static reference to the latest instance so other scripts can reach the star colours and
 * the UI object.
 */
using UnityEngine;

public class Entry : MonoBehaviour
{
    private static Entry _this;
    
    public static Entry This
    {
        get { return _this;}
    }

    public Color starCompleteColor;
    public Color starFailedColor;

    public UserInterface_Entry userInterface_Entry;
    
    private void Awake()
    {
        // If more than one instance wakes, the last one to run Awake replaces the earlier
        // reference.
        _this = this;
    }
}
