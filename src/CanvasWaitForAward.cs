/*
 * Enabling this canvas is what tells the Room the level is complete.
 */
using UnityEngine;

public class CanvasWaitForAward : MonoBehaviour 
{
	private Room _room;

	private void Awake() 
	{
		_room = FindObjectOfType<Room>();	
	}

	private void OnEnable() 
	{
		_room.API_Complete();
	}
}
