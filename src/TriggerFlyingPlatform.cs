/*
 * Any collider entering puts the moving platform back at its start position and stops its movement
 * script.
 */
using UnityEngine;

public class TriggerFlyingPlatform : MonoBehaviour 
{
	public MovingPlatform movingPlatform;
	private Vector3 _defaultPosition;

	private void Awake() 
	{
		_defaultPosition = movingPlatform.transform.position;
	}

	private void OnTriggerEnter2D(Collider2D collision) 
	{
		movingPlatform.transform.position = _defaultPosition;
		movingPlatform.enabled = false;
	}
}
