/*
 * Drives a cooldown overlay for a skill button. While enabled, it fills an image over leadTimeSec,
 * then empties it in reverse over reloadingTimeSec. Finally it makes the button usable again and
 * hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBlockSkill : MonoBehaviour 
{
	public int leadTimeSec;
	public int reloadingTimeSec;

	private float _leadIterationStep;
	private float _reloadingIterationStep;

	public Image image;
	public Button buttonSkill;

	private void Awake() 
	{
		// This is the step per 0.1 s tick; for example, leadTimeSec 5 gives 0.02, so 50 ticks fill
		// the image in 5 s.
		_leadIterationStep = 0.1f / leadTimeSec;
		_reloadingIterationStep = 0.1f / reloadingTimeSec;
	}

	private void OnEnable() 
	{
		image.fillClockwise = true;
		image.fillAmount = 0;
		InvokeRepeating("_Lead", 0f, 0.1f);
		Invoke("_StartReloading", leadTimeSec);
		Invoke("_Disable", leadTimeSec + reloadingTimeSec);
	}

	private void OnDisable() 
	{
		image.fillClockwise = true;
		image.fillAmount = 0;
	}

	private void _Lead()
	{
		image.fillAmount += _leadIterationStep;
	}

	private void _StartReloading()
	{
		CancelInvoke("_Lead");
		image.fillClockwise = false;
		image.fillAmount = 1;
		InvokeRepeating("_Reloading", 0f, 0.1f);
	}

	private void _Reloading()
	{
		image.fillAmount -= _reloadingIterationStep;
	}

	private void _Disable()
	{
		CancelInvoke("_Reloading");
		buttonSkill.interactable = true;
		gameObject.SetActive(false);
	}
}
