/*
 * Checks level 1 through Driver: the constructor clicks Start and lets the level settle, then each
 * test moves objects with put, holds keys or shoots, runs frames of 0.02 s and checks velocities,
 * positions, health and the loaded level. Every test instance builds a new Game, whose constructor
 * resets the engine's static world, so the tests do not share state.
 */
using System;
using UnityEngine;
using Xunit;

// Level 1: the player, its shots and bullets, the enemies, the follower, health, parts and doors.
public class LevelTests : Driver
{
	public LevelTests() => EnterLevel();

	static int Health(string name) => Get<LifeVest>(name).health;

	// A zombie comes onto the player and goes again.
	void Contact()
	{
		// The overlap begins in one frame and ends in the next; the contact test shows the damage
		// lands when the overlap ends.
		Put("Zombie", At("Player"));
		Do("step 1");
		Put("Zombie", new Vector3(400, 0, 0));
		Do("step 1");
	}

	[Fact]
	public void ArrowsPushThePlayerTheButtonSteersItAndWithoutInputItStops()
	{
		// After the keys are released, 60 steps (1.2 s) with no input bring the speed below 0.1.
		Do("press right", "press up", "step 10", "release right", "release up");
		Assert.True(Velocity("Player").x > 10 && Velocity("Player").z > 10);
		Do("step 60");
		Assert.True(Velocity("Player").magnitude < 0.1f);
		Pointer(At("Player") + new Vector3(-100, 0, 0));
		Do("button down", "step 10");
		Assert.True(Velocity("Player").x < -10 && Math.Abs(Velocity("Player").z) < 0.1f);
	}

	[Fact]
	public void SpaceShootsTowardThePointerAndTheAmmoGivesTenSuperShots()
	{
		// With the player at the origin, the expected velocities equal the offset to the target
		// (100 along x), and 1.5 times that for a super shot (-150 along z); the next test shows
		// that a zero offset gives zero.
		Shoot(new Vector3(100, 0, 0));
		Assert.Equal(new Vector3(100, 0, 0), Velocity("Bullet"));
		Assert.Contains("sound shot", output.ToString());
		Put("Player", At("Ammo"));
		Do("step 1");
		Assert.True(Gone("Ammo"));
		Assert.Equal(10, Get<PlayerScript>("Player").superBullets);
		Shoot(At("Player") + new Vector3(0, 0, -100));
		Assert.Equal(9, Get<PlayerScript>("Player").superBullets);
		Assert.Equal(new Vector3(0, 0, -150), Velocity("SuperBullet"));
	}

	[Fact]
	public void AShotAtThePlayersOwnSpotStandsStillUntilItExpires()
	{
		Shoot(At("Player"));
		Assert.Equal(Vector3.zero, Velocity("Bullet"));
		// 125 steps is 2.5 s; the bullet is still there, and it is gone after one more step.
		Do("step 125");
		Assert.False(Gone("Bullet"));
		Do("step 1");
		Assert.True(Gone("Bullet"));
	}

	[Fact]
	public void ABulletHitsAnEnemyOncePerHitAndFliesOn()
	{
		// One hit takes the energy to 2, three hits kill in the next test, and x beyond 50 shows
		// the bullet kept flying.
		Put("Zombie", new Vector3(40, 0, 0));
		Shoot(new Vector3(40, 0, 0));
		Do("step 30");
		Assert.Equal(2, Get<LifeSupport>("Zombie").energy);
		Assert.True(At("Bullet").x > 50);
	}

	[Fact]
	public void ABulletPassesTheFollowerAndIsGoneOnAWall()
	{
		// The follower, 8 wide, covers z 26 to 34, and the wall, 10 deep at z 60, covers z 55 to
		// 65, so the bullet passes the first and stops at the second.
		Put("Follower", new Vector3(0, 0, 30));
		Shoot(new Vector3(0, 0, 60));
		Do("step 20");
		Assert.True(At("Bullet").z > 34);
		Do("step 20");
		Assert.True(Gone("Bullet"));
	}

	[Fact]
	public void TheThirdHitKillsWithTheEffectForItsSize()
	{
		Put("Zombie", new Vector3(40, 0, 0));
		for (int i = 0; i < 3; i++)
		{
			Assert.False(Gone("Zombie"));
			Shoot(At("Zombie"));
			Do("step 20");
		}
		Assert.True(Gone("Zombie"));
		Assert.False(Gone("DeathFX"));
		Assert.True(Gone("DeathFX2"));
		// Picking up the ammo makes the boss shot a super bullet; the size-50 boss must die from
		// that single shot and leave DeathFX2 behind.
		Put("Player", At("Ammo"));
		Do("step 1");
		Put("Player", Vector3.zero);
		Put("Boss", new Vector3(0, 0, -60));
		Do("step 2");
		Shoot(new Vector3(0, 0, -60));
		Do("step 20");
		Assert.True(Gone("Boss"));
		Assert.False(Gone("DeathFX2"));
	}

	[Fact]
	public void TheZombieChasesWithin300()
	{
		// The zombie starts 440 from the follower, beyond 300, so it stays still.
		Assert.Equal(Vector3.zero, Velocity("Zombie"));
		Put("Zombie", At("Follower") + new Vector3(250, 0, 0));
		Do("step 10");
		Assert.True(Velocity("Zombie").x < -1);
	}

	[Fact]
	public void TheChargerLocksItsChargeWithin70()
	{
		Put("Charger", At("Follower") + new Vector3(60, 0, 0));
		Do("step 1");
		Put("Charger", At("Follower") + new Vector3(60, 0, 150));
		Do("step 10");
		// A unit direction: 30 a step for 10 steps of 0.02 s, whatever the distance.
		Assert.InRange(Velocity("Charger").x, -6.1f, -5.9f);
		Assert.Equal(0, Velocity("Charger").z);
	}

	[Fact]
	public void TheSpyClosesInBeyond200AndBacksOffWithin100()
	{
		// At 250 from the follower, beyond 200, the spy moves toward it (+x); at 50, within 100,
		// it moves away (-x).
		Put("Spy", At("Follower") + new Vector3(-250, 0, 0));
		Do("step 5");
		Assert.True(Velocity("Spy").x > 1);
		Put("Spy", At("Follower") + new Vector3(-50, 0, 0));
		Do("step 10");
		Assert.True(Velocity("Spy").x < -1);
	}

	[Fact]
	public void TheBossCirclesTheFollowerAndGoesHomeOutOfRange()
	{
		// At 100 from the follower the boss moves sideways, in -x; at 400 it heads back in -z.
		Put("Boss", At("Follower") + new Vector3(0, 0, -100));
		Do("step 5");
		Assert.True(Velocity("Boss").x < -0.5f);
		Put("Boss", At("Follower") + new Vector3(0, 0, 400));
		Do("step 5");
		Assert.True(Velocity("Boss").z < -0.5f);
	}

	[Fact]
	public void TheFollowerIsPulledBeyond55AndSlowedWithin()
	{
		// The player is at the origin: at -100 the follower is pulled in +x, and at -30, within
		// 55, its speed falls.
		Put("Follower", new Vector3(-100, 0, 0));
		Do("step 10");
		Assert.True(Velocity("Follower").x > 10);
		Put("Follower", new Vector3(-30, 0, 0));
		var speed = Velocity("Follower").magnitude;
		Do("step 5");
		Assert.True(Velocity("Follower").magnitude < speed);
	}

	[Fact]
	public void AnEnemyContactCostsOneWhenItEndsNotAgainWithin20Steps()
	{
		// Health is still 5 while the zombie overlaps the player and drops to 4 once it leaves; a
		// second contact right away costs nothing, and one after 20 steps (0.4 s) costs one.
		Put("Zombie", At("Player"));
		Do("step 1");
		Assert.Equal(5, Health("Player"));
		Put("Zombie", new Vector3(400, 0, 0));
		Do("step 1");
		Assert.Equal(4, Health("Player"));
		Contact();
		Assert.Equal(4, Health("Player"));
		Do("step 20");
		Contact();
		Assert.Equal(3, Health("Player"));
	}

	[Fact]
	public void TheLastPointLoadsTheEndAfterADeath()
	{
		Get<LifeVest>("Player").health = 1;
		Contact();
		Assert.Equal(4, Application.loadedLevel);
	}

	[Theory]
	[InlineData("Player", 8)]
	[InlineData("Follower", 10)]
	public void TheHealthPickupHealsThree(string who, int health)
	{
		Put(who, At("Health"));
		Do("step 1");
		Assert.Equal(health, Health(who));
		Assert.True(Gone("Health"));
	}

	[Fact]
	public void TheBarsFollowTheHealth()
	{
		Get<LifeVest>("Player").health = 2;
		Get<LifeVest>("Follower").health = 6;
		Do("step 1");
		Assert.Equal(new Vector3(0.19f, 0.95f, 0), At("PlayerHealth"));
		Assert.Equal(0.2f, Find("PlayerHealth").transform.localScale.x);
		Assert.Equal(new Vector3(0.125f, 0.9f, 0), At("FollowerHealth"));
		Assert.Equal(0.04f, Find("FollowerHealth").transform.localScale.x);
	}

	[Fact]
	public void EachPartAddsItsBitAndLightsItsIconAndTheSixthEndsTheLevel()
	{
		// id runs 1, 2, 4, 8, 16, so the mask becomes 31 and the sixth part, 32, loads level 3.
		for (int id = 1; id < 32; id *= 2)
		{
			Put("Player", At("Part" + id));
			Do("step 1");
			Assert.True(Find("WolfPart" + id).active);
		}
		Assert.Equal(31, GameManager.instance.partsCollected);
		Assert.False(Find("WolfPart32").active);
		Put("Player", At("Part32"));
		Do("step 1");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void ThePlayerOnTheSwitchOpensTheDoorWhichSinksTo50AndStays()
	{
		// 150 steps is 3 s, long enough for the door to reach -50 and stop there.
		Put("Player", At("Switch"));
		Do("step 1");
		Assert.True(Get<DoorScript>("Door").opening);
		Do("step 150");
		Assert.Equal(-50, At("Door").y);
	}

	[Fact]
	public void TheTrapDoorClosesAtStartOpensOnceFromAShotAndKillsAllButTheFollower()
	{
		// The trap door is already at -30 after the setup frames, and two shots both leave it at
		// 0; the follower can stand on it without a level change, while the player on it loads
		// level 4.
		Assert.Equal(-30, At("TrapDoor").y);
		Put("Player", At("TrapSwitch") + new Vector3(0, 0, 40));
		Do("step 2");
		for (int i = 0; i < 2; i++)
		{
			Shoot(At("TrapSwitch"));
			Do("step 30");
			Assert.Equal(0, At("TrapDoor").y);
		}
		Put("Follower", At("TrapDoor"));
		Do("step 2");
		Assert.Equal(1, Application.loadedLevel);
		Put("Player", At("TrapDoor"));
		Do("step 1");
		Assert.Equal(4, Application.loadedLevel);
	}
}
