/*
 * Skill button that makes the ninja invisible for leadTimeSec seconds. It disables itself and
 * activates a block object; this script never re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSkillInvisible : MonoBehaviour 
{
	public GameObject buttonSkillInvisibleBlock;
	private Button _button;
	private NinjaMovementScript _ninjaMovementScript;
	public int leadTimeSec;

	private void Awake()
	{
		_ninjaMovementScript = Object.FindObjectOfType<NinjaMovementScript>(); 
		_button = GetComponent<Button>();
	} 

	public void OnClick()
	{
		buttonSkillInvisibleBlock.SetActive(true);
		_button.interactable = false;
		_ninjaMovementScript.Invisible = true;
		Invoke("_DisableInvisible", leadTimeSec);
	}

	public void _DisableInvisible()
	{
		_ninjaMovementScript.Invisible = false;
	}
}
