using UnityEngine;

/// <summary>
/// The player: runs by the arrow pad's held direction, jumps, and reports pickups, deaths and kills
/// to the scene's Room.
/// </summary>
public class NinjaMovementScript : MonoBehaviour
{
	public float speed = 5f;
	public float jumpSpeed = 10f;

	private Rigidbody2D _rigidbody;
	private Touch_BTN_Arrows _tba;
	private Room _room;
	private Vector3 _respawnPosition;
	private bool _isGrounded = true;
	private bool _isDoubleJumpUsed;

	public bool Invisible { get; set; }
	public bool DoubleJump { get; set; }

	private void Awake()
	{
		_rigidbody = GetComponent<Rigidbody2D>();
		_tba = FindObjectOfType<Touch_BTN_Arrows>();
		_room = FindObjectOfType<Room>();
		// Where the ninja stands when the room starts is where it comes back after a death.
		_respawnPosition = transform.position;
	}

	private void FixedUpdate()
	{
		_rigidbody.velocity = new Vector2(_tba.Direction * speed, _rigidbody.velocity.y);
	}

	/// <summary>
	/// A contact whose normal points up is ground: the jumps are given back.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.contacts[0].normal.y > 0.5f)
		{
			_isGrounded = true;
			_isDoubleJumpUsed = false;
		}
	}

	public void Button_Jump_press()
	{
		// One jump from the ground, and one more in the air while the double jump skill is on.
		if (_isGrounded)
		{
			_isGrounded = false;
		}
		else if (DoubleJump && !_isDoubleJumpUsed)
		{
			_isDoubleJumpUsed = true;
		}
		else
		{
			return;
		}
		_rigidbody.velocity = new Vector2(_rigidbody.velocity.x, jumpSpeed);
	}

	public void Button_Jump_release()
	{
		// Letting go of the button ends the rise, so a short press gives a low jump.
		if (_rigidbody.velocity.y > 0f)
		{
			_rigidbody.velocity = new Vector2(_rigidbody.velocity.x, 0f);
		}
	}

	public void API_Respawn()
	{
		transform.position = _respawnPosition;
		_rigidbody.velocity = Vector2.zero;
		_isGrounded = true;
		_isDoubleJumpUsed = false;
	}

	public void API_CollectedCoin()
	{
		_room.API_AddCoin();
	}

	public void API_CollectedRedCoin()
	{
		_room.API_AddRedCoin();
	}

	public void API_CollectedLive()
	{
		_room.API_AddLive();
	}

	public void API_NinjaDies()
	{
		_room.API_NinjaDies();
	}

	/// <summary>
	/// Counts the kill for the rooms that finish on a kill count. Room0 is counted by
	/// FinalTutorialEnemy and Room3 by its last enemy.
	/// </summary>
	public void NinjaKilledEnemy()
	{
		if (Room1.This != null)
		{
			Room1.This.Killed();
		}
		else if (Room2.This != null)
		{
			Room2.This.Killed();
		}
		else if (Room4.This != null)
		{
			Room4.This.Killed();
		}
		else if (Room5.This != null)
		{
			Room5.This.Killed();
		}
	}
}
