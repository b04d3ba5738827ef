/*
 * Shows the second tutorial panel when the player enters and hides the arrow controls, then
 * deactivates itself so it fires once.
 */
using UnityEngine;

public class TriggerTutorial2 : MonoBehaviour 
{
	public GameObject  tutorial;
	public GameObject  tutorialInfo2;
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
			tutorial.SetActive(true);
			tutorialInfo2.SetActive(true);
			// Called before the arrows object is deactivated.
			_tba.OnRelease_IE(0);
			_tba.gameObject.SetActive(false);
			gameObject.SetActive(false);
		}
	}


}
