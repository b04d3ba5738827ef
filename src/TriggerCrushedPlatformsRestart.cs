/*
 * Restores a set of platforms. Positions are recorded in Awake, and any collider entering the
 * trigger reactivates every platform and moves it back.
 */
using UnityEngine;

public class TriggerCrushedPlatformsRestart : MonoBehaviour 
{
	public GameObject[] crushedPlatforms;
	private Vector3[] _defaultCrushedPlatforms;

	private void Awake() 
	{
		_defaultCrushedPlatforms = new Vector3[crushedPlatforms.Length];
		for(int i = 0; i < crushedPlatforms.Length; i++)
			_defaultCrushedPlatforms[i] = crushedPlatforms[i].transform.position;
	}

	private void OnTriggerEnter2D(Collider2D collision) 
	{
		for(int i = 0; i < crushedPlatforms.Length; i++)
		{
			crushedPlatforms[i].SetActive(true);
			// The two arrays share indexes, so each platform returns to its own recorded spot.
			crushedPlatforms[i].transform.position = _defaultCrushedPlatforms[i];
		}
	}
}
