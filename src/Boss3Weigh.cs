/*
 * Reacts to each boss head loss. Every API_ShakeWorld call uses up one from the static
 * HeadBoss3.countHeads, shakes the camera for one second and drops the current rock group by
 * making its bodies dynamic. A second later the next group is shown. Once the count goes below
 * zero, the shake and rockfall are skipped and the enemy is sped up instead.
 */
using UnityEngine;

public class Boss3Weigh : MonoBehaviour 
{
	public Transform cameraTransform;
	public Rigidbody2D[] _rigidbodies1;
	public Rigidbody2D[] _rigidbodies2;
	public Rigidbody2D[] _rigidbodies3;
	public Rigidbody2D[] _rigidbodies4;
	public Rigidbody2D[] _rigidbodies5;
	public Enemy_FlyingABoss3 enemy;
	public GameObject group2;
	public GameObject group3;
	public GameObject group4;
	public GameObject group5;
	private bool _isShaking;
	private Vector3 _defaultPosition;
	private Animator _animator;
	private int _currentGroup;

	private void Awake() 
	{
		_animator = GetComponent<Animator>();
		_currentGroup = 0;
	}

	private void Update() 
	{
		_Shaking();
	}

	private void _Rockfall()
	{
		switch(_currentGroup)
		{
			case 0:
				for(int i = 0; i < _rigidbodies1.Length; i++)
					_rigidbodies1[i].bodyType = RigidbodyType2D.Dynamic;
				// The next group appears one second after this one starts falling.
				Invoke("ActivateGroup2", 1f);
				break;

			case 1:
				for(int i = 0; i < _rigidbodies2.Length; i++)
					_rigidbodies2[i].bodyType = RigidbodyType2D.Dynamic;
				Invoke("ActivateGroup3", 1f);
				break;
			
			case 2:
				for(int i = 0; i < _rigidbodies3.Length; i++)
					_rigidbodies3[i].bodyType = RigidbodyType2D.Dynamic;
				Invoke("ActivateGroup4", 1f);
				break;
			
			case 3:
				for(int i = 0; i < _rigidbodies4.Length; i++)
					_rigidbodies4[i].bodyType = RigidbodyType2D.Dynamic;
				Invoke("ActivateGroup5", 1f);
				break;
			
			case 4:
				for(int i = 0; i < _rigidbodies5.Length; i++)
					_rigidbodies5[i].bodyType = RigidbodyType2D.Dynamic;
				break;
		}
		// Counts past 4 match no case, so at most five rockfalls happen.
		_currentGroup ++;
	}

	private void ActivateGroup2()
	{
		group2.SetActive(true);
	}

	private void ActivateGroup3()
	{
		group3.SetActive(true);
	}

	private void ActivateGroup4()
	{
		group4.SetActive(true);
	}

	private void ActivateGroup5()
	{
		group5.SetActive(true);
	}

	private void _Shaking()
	{
		if(_isShaking)
		{
			float x = Random.Range(-0.1f, 0.1f);
			float y = Random.Range(-0.1f, 0.1f);
			// An offset of up to ±0.1 is added each frame on top of the last one, so the camera
			// drifts until _CancelShaking puts it back where the shake began.
			cameraTransform.position = new Vector3(cameraTransform.position.x + x, cameraTransform.position.y + y, cameraTransform.position.z);	
		}
	}

	private void _CancelShaking()
	{
		_isShaking = false;
		// Puts the camera back where it stood when API_ShakeWorld was called, undoing the drift.
		// The animator is reset to its first pose before it is stopped.
		cameraTransform.position = _defaultPosition;
		_animator.Rebind();
		_animator.enabled = false;
	}

	public void API_ShakeWorld()
	{
		HeadBoss3.countHeads --;
		// Captured before shaking starts, so _CancelShaking has a point to return to.
		_defaultPosition = cameraTransform.position;

		if(HeadBoss3.countHeads < 0)
		{
			Debug.Log("API_ShakeWorld: " + HeadBoss3.countHeads);
			enemy.speed = 10f;
			return;
		}

		_isShaking = true;
		Invoke("_CancelShaking", 1f);
		_Rockfall();
	}
}
