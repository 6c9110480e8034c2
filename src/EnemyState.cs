/// <summary>
/// Enemy behaviour states, implicitly numbered 0 to 3 from IDLE to FASTRUN.
/// </summary>
public enum EnemyState
{
	IDLE,
	NORMALRUN,
	ATTACK,
	FASTRUN
}
