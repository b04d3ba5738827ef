using UnityEngine;

/// <summary>
/// While enabled, moves toward endPoint at speed units a second.
/// </summary>
public class MovingPlatform : MonoBehaviour
{
	public Vector3 endPoint;
	public float speed = 1f;

	private void Update()
	{
		transform.position = Vector3.MoveTowards(transform.position, endPoint, speed * Time.deltaTime);
	}
}
