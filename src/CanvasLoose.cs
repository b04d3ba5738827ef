/*
 * Game-over screen. It offers a video for extra lives, fewer the more often the player has died.
 * It lets the scene run for 1.5 seconds before freezing time, and every way out cancels the freeze
 * and restores normal time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CanvasLoose : MonoBehaviour 
{
	public Text textWatchVideo;
	public GameObject pauseCanvas;
	private Room _room;

	private void Awake() 
	{
		_room = FindObjectOfType<Room>();	
	}

	private void OnEnable() 
	{
		// DeathCounter 1 offers 3 lives and 2 offers 2; any other value offers 1, matching
		// _WatchVideo.
		switch (_room.DeathCounter)
		{
			case 1:
				textWatchVideo.text = "WATCH VIDEO AND GET 3 LIVES!";		
				break;
		
			case 2:
				textWatchVideo.text = "WATCH VIDEO AND GET 2 LIVES!";		
				break;

			default:
				textWatchVideo.text = "WATCH VIDEO AND GET 1 LIVES!";		
				break;
		}

		// Time runs and the pause screen is hidden first, so the scene keeps moving for 1.5 s
		// before it freezes.
		Time.timeScale = 1;
		pauseCanvas.SetActive(false);
		Invoke("_TimeScaleZero", 1.5f);
	}

	private void _TimeScaleZero()
	{
		Time.timeScale = 0;
	}

	private void OnDisable() 
	{
		CancelInvoke("_TimeScaleZero");
		Time.timeScale = 1;
	}

	private void _WatchVideo()
	{
		switch (_room.DeathCounter)
		{
			case 1:
				_room.API_AddLives(3);
				break;

			case 2:
				_room.API_AddLives(2);
				break;
		
			default:
				_room.API_AddLives(1);
				break;
		}
		
		CancelInvoke("_TimeScaleZero");
		Time.timeScale = 1;
		_room.API_ReturnNinja();
		gameObject.SetActive(false);
	}

	public void Action_Home()
	{
		CancelInvoke("_TimeScaleZero");
		Time.timeScale = 1;
		SceneManager.LoadScene("Entry");
	}

	public void Action_Restart()
	{
		CancelInvoke("_TimeScaleZero");
		Time.timeScale = 1;
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}

	public void Action_WatchVideo()
	{
		// _WatchVideo runs only from the ad controller's callback, which adds the lives and
		// returns the ninja.
		AdsController.This.API_ShowRewardedVideo(delegate(){_WatchVideo();});
	}
}
