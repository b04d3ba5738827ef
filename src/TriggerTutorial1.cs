/*
 * Shows the first tutorial panel when the player enters, then deactivates this trigger so it fires
 * once.
 */
using UnityEngine;

public class TriggerTutorial1 : MonoBehaviour 
{
	public GameObject  tutorial;
	public GameObject  tutorialInfo1;

	void OnTriggerEnter2D(Collider2D other) 
	{
		if (other.tag != "Player")
		{
			return;
		}
		else
		{
			tutorial.SetActive(true);
			tutorialInfo1.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
