/*
 * Keeps one instance of this object alive across scenes and stores settings and progress in
 * PlayerPrefs. Each property reads or writes its own key on every access, so values last between
 * sessions without any save call. The first-launch flag is read once at start-up and cached; the
 * stored key is then set to false straight away.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
    private static GameData _this;
    
	
    /// <summary>
    /// Holds the value from start-up; the public IsFirstLaunch returns this cached copy, not the
    /// stored key.
    /// </summary>
    private bool _isFirstLaunch;

	[HideInInspector]
	public PLATFORM platform;

    public static GameData This
    {
        get { return _this; }
    }

    private bool _IsFirstLaunch
    {
        // A missing key counts as 1, so a fresh install reports a first launch.
        get { return PlayerPrefs.GetInt("GameData : IsFirstLaunch", 1) == 1; }
        set { PlayerPrefs.SetInt("GameData : IsFirstLaunch", value ? 1 : 0); }
    }
    
    public bool IsAudio
    {
        get { return PlayerPrefs.GetInt("GameData : _IsAudio", 1) == 1; }
        set { PlayerPrefs.SetInt("GameData : _IsAudio", value ? 1 : 0); }
    }
    
    public bool IsFirstLaunch
    {
        get    { return _isFirstLaunch; }
    }


    public int SelectedRoom
    {
        get { return PlayerPrefs.GetInt("GameData : SelectedRoom", 0); }
        set { PlayerPrefs.SetInt("GameData : SelectedRoom", value); }
    }
	
    /// <summary>
    /// Each room's star count defaults to 0 when nothing has been saved for that room.
    /// </summary>
    public int Room0Stars
    {
        get { return PlayerPrefs.GetInt("GameData : Room0Stars", 0); }
        set { PlayerPrefs.SetInt("GameData : Room0Stars", value); }
    }

    public int Room1Stars
    {
        get { return PlayerPrefs.GetInt("GameData : Room1Stars", 0); }
        set { PlayerPrefs.SetInt("GameData : Room1Stars", value); }
    }

    public int Room2Stars
    {
        get { return PlayerPrefs.GetInt("GameData : Room2Stars", 0); }
        set { PlayerPrefs.SetInt("GameData : Room2Stars", value); }
    }

    public int Room3Stars
    {
        get { return PlayerPrefs.GetInt("GameData : Room3Stars", 0); }
        set { PlayerPrefs.SetInt("GameData : Room3Stars", value); }
    }

    public int Room4Stars
    {
        get { return PlayerPrefs.GetInt("GameData : Room4Stars", 0); }
        set { PlayerPrefs.SetInt("GameData : Room4Stars", value); }
    }

    public int Room5Stars
    {
        get { return PlayerPrefs.GetInt("GameData : Room5Stars", 0); }
        set { PlayerPrefs.SetInt("GameData : Room5Stars", value); }
    }



    private void Awake()
    {
        // A second copy, for example one that arrives with a reloaded scene, destroys itself so
        // the first instance stays the only one.
        if ( _this != null )
        {
            Destroy(gameObject);
            return;
        }

        _this = this;
        DontDestroyOnLoad(_this);

        _Init();
    }

    private void _Init()
    {
	    platform = PLATFORM.ANDROID;
	    Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The old value has to be read before the write below; in the reverse order every launch
		// would look like a repeat.
		_isFirstLaunch = _IsFirstLaunch;
        _IsFirstLaunch = false;
    }
    
}
