/// <summary>
/// Damage is 0 and is the value of an unset field, so a projectile deals damage unless told
/// otherwise.
/// </summary>
public enum DamageType
{
	Damage
}
