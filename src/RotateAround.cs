/*
 * Orbits this object around the center transform in the XY plane at 10 degrees per second.
 */
using UnityEngine;

public class RotateAround : MonoBehaviour
{
	public Transform center;
 
	private void Update()
	{
		transform.RotateAround(center.position, Vector3.forward, Time.deltaTime * 10);
	}
}
