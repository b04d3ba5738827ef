/*
 * Handles the level's pause, restart, home, jump and double-reward buttons. It finds the ninja and
 * the Room when it starts, and sends jumps and the double-reward request to them. Pausing shows
 * the panel first and freezes time 0.8 s later. Restart and Home set time back to normal before
 * loading a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement; 

public class UserInterface_Room1 : UserInterface 
{
	public GameObject canvasPause;
		
	private NinjaMovementScript _ninjaMovementScript;
	private Room _room;

	protected override void _Init()
	{
		_ninjaMovementScript =	FindObjectOfType<NinjaMovementScript>();
		_room = FindObjectOfType<Room>();
	}

	protected override void _Localize()
	{
	}
	
	protected override void _OnEscape()
	{
		Action_Pause();
	}

	private void _TimeOff()
	{
		Time.timeScale = 0; 
	}

	public void Action_JumpOn()
	{
		_ninjaMovementScript.Button_Jump_press();
	}

	public void Action_JumpOff()
	{
		_ninjaMovementScript.Button_Jump_release();
	}

	public void Action_Pause()
	{
		canvasPause.SetActive(true);
		// Invoke runs on scaled time, which is still normal here, so the freeze comes after the
		// delay.
		Invoke("_TimeOff", 0.8f);
	}

	public void Action_Restart()
	{
		// Time scale carries over between scene loads, so it must be reset or the reloaded level
		// would start frozen.
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	
	public void Action_Home()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("Entry");
		
	}
	
	public void Action_Continue()
	{
		// Cancelling the pending freeze stops a quick resume from being frozen by the delayed
		// call.
		CancelInvoke("_TimeOff");
		Time.timeScale = 1;
		canvasPause.SetActive(false);
	}

	public void Action_DoubleReward()
	{
		_room.API_DoubleReward();
	}



	
} 
