/*
 * On the player's entry, plays the failed-twister animation and shows both tutorial panels. It
 * also hides the jump button and the arrow controls, then deactivates itself so it fires once.
 */
using UnityEngine;
using UnityEngine.UI;

public class TriggerFailedTwister : MonoBehaviour 
{
	public Animator animatorFailedTwister;
	public GameObject  tutorial;
	public GameObject  lastTutorial;
	public GameObject  buttonJump;
	Touch_BTN_Arrows _tba;

	void Awake()
	{
		_tba = FindObjectOfType<Touch_BTN_Arrows>();
	}

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.tag != "Player")
		{
			return;
		}
		else
		{
			animatorFailedTwister.enabled = true;
			tutorial.SetActive(true);
			lastTutorial.SetActive(true);
			buttonJump.SetActive(false);
			// Called while the arrow control is still active, just before it is hidden.
			_tba.OnRelease_IE(0);
			_tba.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
	}
}
