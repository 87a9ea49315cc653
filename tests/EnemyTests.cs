using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Enemy and the shots: jobs 6, 7 and 12, and the rules they rest on.
/// </summary>
public class EnemyTests : SceneTest
{
	[Fact]
	public void EnemyHoversAndFiresAtTheNearestPlayer()
	{
		float started = Play(1);
		GameObject low = Spawn(EnemyPrefab, 30, 3);
		GameObject shooter = Spawn(EnemyPrefab, -0.5f, 9);
		shooter.rigidbody.isKinematic = true;
		Frames(1);
		Assert.True(low.rigidbody.velocity.y > 0);

		while (!Output.Contains("Sound: shoot") && Time.time < started + 5) {
			Frames(1);
		}
		Assert.Equal(4, Time.time - started, 1);
		GameObject bullet = Host.Live.Single(o => o.name == "Bullet");
		Assert.Equal(1, bullet.transform.localScale.x, 3);
		Vector3 toPlayer1 = Find("Player1").transform.position - shooter.transform.position;
		Assert.Equal(0, (bullet.rigidbody.velocity - toPlayer1 * (10 / toPlayer1.magnitude)).magnitude, 3);
	}

	[Fact]
	public void EnemyOutOfRangePushesTowardTheNearestPlayerAndHoldsFire()
	{
		Play(1);
		GameObject enemy = Spawn(EnemyPrefab, 30, 20);
		enemy.rigidbody.isKinematic = true;
		Frames(210);
		Assert.Equal((-8f, 0f), (enemy.rigidbody.velocity.x, enemy.rigidbody.velocity.y));
		Assert.DoesNotContain("Sound: shoot", Output);
	}

	[Fact]
	public void EnemyStopsFiringOnceAPlayerIsGone()
	{
		Game.maxFood = 0.01f;
		Play(1);
		Spawn(EnemyPrefab, 1, 9).rigidbody.isKinematic = true;
		Frames(250);
		Assert.DoesNotContain("Sound: shoot", Output);
	}

	[Fact]
	public void EnemyLosesImpactSpeedFromHitpointsThenDies()
	{
		Play(1);
		GameObject enemy = Spawn(EnemyPrefab, -2.4f, 6.6f, 0, -30);
		Frames(1);
		GameObject bar = enemy.GetComponent<Enemy>().hpBar;
		Assert.True(bar.activeSelf);
		Assert.Equal(1 - 0.30196f, bar.transform.localScale.x, 3);
		Assert.Contains("Sound: hit1", Output);
		Assert.Equal(1, Count("Effect"));
		UnityEngine.Object.Destroy(enemy);

		// A kill drops a pickup 7 above on rolls 7 to 9 of 0 to 9, so both ends show in a few.
		bool[] seen = new bool[2];
		for (int i = 0; i < 40 && !seen.All(s => s); i++) {
			enemy = Spawn(EnemyPrefab, -2.4f, 7, 0, -150);
			int before = Output.Length, pickups = Host.Live.Count(o => o.GetComponent<Powerup>());
			Frames(1);
			Assert.False(enemy);
			string said = Output.Substring(before);
			bool dropped = said.Contains("DEAD 1");
			seen[dropped ? 1 : 0] = true;
			Assert.Equal((dropped, !dropped), (said.Contains("Sound: dead1"), said.Contains("Sound: dead2")));
			Assert.Equal(pickups + (dropped ? 1 : 0), Host.Live.Count(o => o.GetComponent<Powerup>()));
			Assert.True(!dropped || Host.Live.Last(o => o.GetComponent<Powerup>()).transform.position.y == enemy.transform.position.y + 7);
			Assert.Equal(3, Host.Live.Last(o => o.name == "Effect").transform.position.z);
		}
		Assert.True(seen.All(s => s));
	}

	[Fact]
	public void SoftImpactsAreSilentAndTerrainCreditsNoPlayer()
	{
		Play(1);
		Spawn(EnemyPrefab, -2.4f, 6.52f, 0, -1.5f);
		Frames(1);
		Assert.DoesNotContain("Sound: hit", Output);
		Assert.Equal("Damage: 1", Text(Game.damageObject1));

		GameObject grounded = Spawn(EnemyPrefab, 30, 0.6f, 0, -5);
		Frames(1);
		Assert.Contains("Sound: hit2", Output);
		Assert.Equal(1 - 0.05196f, grounded.GetComponent<Enemy>().hpBar.transform.localScale.x, 3);
		Assert.Equal(("Damage: 1", "Damage: 0"), (Text(Game.damageObject1), Text(Game.damageObject2)));
	}

	[Fact]
	public void ShotsHurtPlayersDestroyEnemiesAndVanishOnTerrain()
	{
		Play(1);
		GameObject enemy = Spawn(EnemyPrefab, 10, 3);
		enemy.rigidbody.isKinematic = true;
		GameObject[] shots = { Spawn(Bullet, -4, 5, 20), Spawn(Bullet, 14, 3, -20), Spawn(Bullet, 20, 1, 0, -10) };
		Frames(10);
		Assert.False(shots.Any(s => s) || enemy);
		Assert.Equal(Food(Game.player2FoodImage) - 0.005f, Food(Game.player1FoodImage), 4);
		Assert.Equal(2, Count("Effect"));
	}

	[Fact]
	public void ShotsIgnoreContactsInTheirFirstMomentButTerrain()
	{
		Play(1);
		GameObject inPlayer = Spawn(Bullet, -1, 5), inTerrain = Spawn(Bullet, 20, -0.05f);
		Frames(10);
		Assert.True(inPlayer);
		Assert.False(inTerrain);
		Assert.Equal(Food(Game.player2FoodImage), Food(Game.player1FoodImage));
	}

	[Fact]
	public void ShotsPassBoundariesAndExpireAfterTenSeconds()
	{
		Play(1);
		var boundary = new GameObject("Boundary") { tag = "Boundary" };
		boundary.transform.position = new Vector3(50, 50, 0);
		boundary.AddComponent<Collider>();
		GameObject shot = Spawn(Bullet, 45, 50, 20);
		shot.rigidbody.useGravity = false;
		Frames(495);
		Assert.True(shot);
		Frames(10);
		Assert.False(shot);
	}
}
