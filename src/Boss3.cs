/*
 * Runs a boss fight as a loop of five timed attack cycles. _PrepareToAttack schedules each step
 * with Invoke, and Update handles the per-frame spinning and the glide back. When the glide ends,
 * _ToPipe enables the next small enemy's animator and advances the shared counter, which stops the
 * loop once it passes 4.
 */
using UnityEngine;

public class Boss3 : MonoBehaviour 
{
	public GameObject fires;
	public GameObject bottomFires;
	public Animator littleEnemyAnimator1;
	public Animator littleEnemyAnimator2;
	public Animator littleEnemyAnimator3;
	public Animator littleEnemyAnimator4;
	public Animator littleEnemyAnimator5;
	private MainEnemyBoss3 _mainEnemyBoss3;
	private Vector3 _defaultPosition;
	private Vector3 _defaultRotation;
	private bool _isRotation;
	private bool _isMoveToDefault;
	private int _currentLittleEnemy;

	private void Awake() 
	{
		_currentLittleEnemy = 0;
		_defaultPosition = transform.position;
		_defaultRotation = transform.rotation.eulerAngles;
		_mainEnemyBoss3 = GetComponent<MainEnemyBoss3>();
		// Only the first cycle is started here; each later one is rescheduled by _PrepareToAttack
		// itself.
		Invoke("_PrepareToAttack", 1f);
	}

	private void Update() 
	{
		if(_isRotation)
			transform.Rotate(Vector3.forward, Time.deltaTime * 750f, Space.Self);
		
		if(_isMoveToDefault)
		{
			transform.position = Vector3.MoveTowards(transform.position, _defaultPosition, 10f * Time.deltaTime);
			// The bottom fires go off at 0.3 units out, shortly before the 0.05 snap below.
			if(Vector3.Distance(transform.position, _defaultPosition) <= 0.3f)
				_ButtomFiresOff();

			if(Vector3.Distance(transform.position, _defaultPosition) <= 0.05f)
			{
				_isMoveToDefault = false;
				transform.position = _defaultPosition;
				// The flag is cleared first, so this branch runs once per return and _ToPipe is
				// scheduled only once.
				Invoke("_ToPipe", 1f);
			}
		}
	}

	private void _PrepareToAttack()
	{
		if(_currentLittleEnemy > 4)
		{
			CancelInvoke("_PrepareToAttack");
			return;
		}

		_isMoveToDefault = false;
		// Timeline from cycle start: jump at 1 s, fires at 2 s, spin at 2.5 s, main enemy at 3.5
		// s, wind-down at 8.5 s (main enemy off at 8.6 s, spin off at 9 s, glide at 9.5 s) and the
		// next cycle at 18 s.
		Invoke("_Jump", 1f);
		Invoke("_FiresOn", 2f);
		Invoke("_RotationOn", 2.5f);
		Invoke("_SwitchOnMainEnemyBoss3", 3.5f);
		Invoke("_CancelAttack", 8.5f);
		Invoke("_PrepareToAttack", 18f);
	}

	private void _Jump()
	{
		transform.Translate(Vector3.up * 2);
	}

	private void _FiresOn()
	{
		fires.SetActive(true);
		bottomFires.SetActive(true);
	}

	private void _ButtomFiresOff()
	{
		bottomFires.SetActive(false);
	}

	private void _RotationOn()
	{
		_isRotation = true;
	}

	private void _SwitchOnMainEnemyBoss3()
	{
		_mainEnemyBoss3.enabled = true;
	}

	private void _CancelAttack()
	{
		Invoke("_SwitchOffMainEnemyBoss3", 0.1f);
		Invoke("_RotationOff", 0.5f);
		Invoke("_MoveToDefault", 1f);
	}

	private void _SwitchOffMainEnemyBoss3()
	{
		_mainEnemyBoss3.enabled = false;
	}

	private void _RotationOff()
	{
		_isRotation = false;
	}

	private void _MoveToDefault()
	{
		transform.rotation = Quaternion.Euler(_defaultRotation);
		_isMoveToDefault = true;
	}

	private void _ToPipe()
	{
		switch(_currentLittleEnemy)
		{
			case 0:
				littleEnemyAnimator1.enabled = true;
				break;
			
			case 1:
				littleEnemyAnimator2.enabled = true;
				break;
			
			case 2:
				littleEnemyAnimator3.enabled = true;
				break;
			
			case 3:
				littleEnemyAnimator4.enabled = true;
				break;
			
			case 4:
				littleEnemyAnimator5.enabled = true;
				break;
		}
		// After the fifth call this reaches 5, so the next _PrepareToAttack cancels itself and
		// returns.
		_currentLittleEnemy ++;
	}
}
