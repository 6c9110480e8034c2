using UnityEngine;
using Xunit;
using static StoreAndSaveTests;
using static PlayTests;

/// The rules of the truck and tank forms and of enemy waves, run in this process through the host's
/// scenes: endless mode with the starter car, the forms given as a pickup gives them.
[Collection("in-process host")]
public class PowerUpAndWaveTests
{
	[Fact]
	public void TheTankTakesOverFromTheTruckWhereTheTruckIsAndKeepsItsOwnTime()
	{
		Play(Endless + "wait 14");
		PlayerController player = GameManager.Instance.player;
		player.ActiveMonsterTruck();
		Execute("wait 5");
		Vector3 truck = player.objTruck.transform.position;
		player.ActiveSupperTank();
		Assert.True(Vector3.Distance(truck, player.objTank.transform.position) < 2, truck + " " + player.objTank.transform.position);

		// The truck's 10 s would have ended here; the tank's 15 s have not.
		Execute("wait 7");
		Assert.True(player.objTank.activeSelf);
		Assert.False(player.objNormalCar.activeSelf);
		Execute("wait 10");
		Assert.True(player.objNormalCar.activeSelf);
	}

	[Fact]
	public void AWaveSpawnsOnlyOnFreeStartSlotsAndStopsItsSpawnersWhenItsTimeIsUp()
	{
		Play("wait 3");
		// Every endless entry: a first level of one 2 s wave of six tanks at once, then a level
		// that brings nothing for its first 10 s.
		foreach (endlessLevel entry in GameHelper.Instance.playerInfo.endlessLevels)
		{
			Enemy tanks = new Enemy { enemyname = "Tank", enemyType = EnemyType.Ground, quantity = 6, delaytime = 0 };
			entry.levels[0].waves = new[] { new Wave { Interval = 1, enemys = new[] { tanks } } };
			entry.levels[1].waves = new[] { new Wave { Interval = 30, enemys = new Enemy[0] } };
		}
		Execute(Endless + "wait 0.1");
		EnemyManager enemies = GameManager.Instance.enemyManager;
		// The start slots come free 3 s after a spawn, after the wave has ended.
		enemies.ReleaseSlotFreeInSecon = 3;
		Execute("wait 4.5");
		Assert.Equal(enemies.GroundStartPoint.Length, enemies.enemys.Count);
	}
}
