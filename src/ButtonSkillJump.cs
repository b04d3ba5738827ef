/*
 * Skill button that allows double jumps for leadTimeSec seconds. It disables itself and activates
 * a block object; this script never re-enables the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSkillJump : MonoBehaviour 
{
	public GameObject buttonSkillJumpBlock;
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
		buttonSkillJumpBlock.SetActive(true);
		_button.interactable = false;
		_ninjaMovementScript.DoubleJump = true;
		Invoke("_DisableJump", leadTimeSec);
	}

	public void _DisableJump()
	{
		_ninjaMovementScript.DoubleJump = false;
	}
}
