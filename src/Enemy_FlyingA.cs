using UnityEngine;

/// <summary>
/// Flying enemy: wakes within AwakeDistance of the ninja and flies toward it unless the ninja is
/// invisible. A stomp from above kills it; any other touch kills the ninja.
/// </summary>
public class Enemy_FlyingA : MonoBehaviour
{
	public float speed;

	private NinjaMovementScript _ninja;
	private bool _isAwake;
	private bool _isDead;
	private float _awakeDistance = 10f;

	private void Start()
	{
		_ninja = FindObjectOfType<NinjaMovementScript>();
		InvokeRepeating("_CheckPlayerDistance", 0.5f, 0.5f);
	}

	private void FixedUpdate()
	{
		if (_isAwake && !_isDead && !_ninja.Invisible)
		{
			transform.position = Vector3.MoveTowards(transform.position, _ninja.transform.position, speed * Time.deltaTime);
		}
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag != "Player" || _isDead)
			return;

		NinjaMovementScript ninja = coll.gameObject.GetComponent<NinjaMovementScript>();
		if (coll.contacts[0].normal.y < -0.35f)
		{
			_isDead = true;
			_Died(ninja);
			return;
		}
		ninja.API_NinjaDies();
	}

	protected virtual void _Died(NinjaMovementScript ninja)
	{
		ninja.NinjaKilledEnemy();
		Destroy(gameObject);
	}

	private void _CheckPlayerDistance()
	{
		if (_ninja == null)
		{
			_ninja = FindObjectOfType<NinjaMovementScript>();
			return;
		}
		_isAwake = Vector3.Distance(transform.position, _ninja.transform.position) <= _awakeDistance;
	}
}
