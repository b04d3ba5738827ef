/// <summary>
/// The boss room's flying enemy; its death ends the boss room.
/// </summary>
public class Enemy_FlyingABoss3 : Enemy_FlyingA
{
	protected override void _Died(NinjaMovementScript ninja)
	{
		base._Died(ninja);
		Room3.This.Killed();
	}
}
