/*
 * Each frame, polls ServerConnector's loading step and maps steps 0 to 5 to a fixed fill amount
 * and percent text. At step 5 it shows 99 and, half a second later, initializes the entry UI and
 * hides itself. Steps outside 0 to 5 change nothing on screen but are still recorded as current.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingForServer : MonoBehaviour
{
	public Image imageProgress;
	public Text textProgress;

	private int _currentLoadingStep;

	void Update() 
	{
		// Skips redrawing while the server step is unchanged, so step 5 schedules the completion once.
		if(_currentLoadingStep == ServerConnector.This.loadingDataStep) return;

		switch(ServerConnector.This.loadingDataStep)
		{
			// For example, a step change from 3 to 4 sets the fill to 0.76 and the text to "76".
			case 0:
					imageProgress.fillAmount = 0.11f;
					textProgress.text = "11";
				break;
			case 1:
					imageProgress.fillAmount = 0.14f;
					textProgress.text = "14";
				break;
			case 2:
					imageProgress.fillAmount = 0.23f;
					textProgress.text = "23";
				break;
			case 3:
					imageProgress.fillAmount = 0.37f;
					textProgress.text = "37";
				break;
			case 4:
					imageProgress.fillAmount = 0.76f;
					textProgress.text = "76";
				break;
			case 5:
					imageProgress.fillAmount = 0.99f;
					textProgress.text = "99";
					// Delays the start of the entry UI by 0.5 s so the 99 percent state stays
					// visible.
					Invoke("LoadingComplete",0.5f);
				break;
		}

		// Recorded after the switch so the next frame skips redrawing until the step changes.
		_currentLoadingStep = ServerConnector.This.loadingDataStep;
	}

	void LoadingComplete()
	{
		// Requires Entry.This to exist by the time this runs.
		Entry.This.userInterface_Entry.API_Init();
		gameObject.SetActive(false);
	}
}
