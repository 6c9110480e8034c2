/// <summary>
/// Values are set explicitly and run 0 through 18 without gaps, so reordering members keeps every
/// number.
/// </summary>
public enum PubType
{
	Shotgun = 0,
	Rocket = 1,
	Laser = 2,
	OrbFire = 3,
	Thunder = 4,
	RocketPower = 5,
	ShotgunPower = 6,
	LaserPower = 7,
	OrbfirePower = 8,
	ThunderPower = 9,
	RocketSpeed = 10,
	OrbfireSpeed = 11,
	ShotgunSpeed = 12,
	Nitro = 13,
	SupperTank = 14,
	MonsterTruck = 15,
	Nuke = 16,
	Health = 17,
	Shield = 18,
}
