using UnityEngine;

/// <summary>
/// The on-screen arrows: holds the pressed direction (-1 left, 1 right, 0 none) that the ninja runs by.
/// </summary>
public class Touch_BTN_Arrows : MonoBehaviour
{
	private int _direction;

	public int Direction
	{
		get { return _direction; }
	}

	public void OnPress_IE(int direction)
	{
		_direction = direction;
	}

	/// <summary>
	/// An arrow's release lets go of its own direction only; 0 releases whatever is held.
	/// </summary>
	public void OnRelease_IE(int direction)
	{
		if (direction == 0 || direction == _direction)
		{
			_direction = 0;
		}
	}
}
