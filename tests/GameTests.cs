/*
 * Drives the scene built by SceneTest through whole frames and checks what GameController, the
 * pickup and the camera show. Each test sets GameController fields, then calls Play, which presses
 * start and runs frames. Play puts the first enemy spawn far off unless a test asks for one.
 * Spawns are counted from the captured console text, and food is read from each bar's x scale.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// GameController, Powerup and ChaseCamera: jobs 1 to 5, 8 and 13, and the rules they rest on.
/// </summary>
public class GameTests : SceneTest
{
	[Fact]
	public void OpensPausedAndStartRunsTime()
	{
		Frames(1);
		float opened = Time.time;
		Frames(10);
		// While paused, timeScale is 0 and Time.time stays at its opening value through ten
		// frames.
		Assert.Equal((0f, opened), (Time.timeScale, Time.time));
		Assert.True(Find("InfoPanel"));

		Game.StartGame();
		Frames(10);
		Assert.False(Find("InfoPanel"));
		// Ten frames add 0.2 s, so each running frame advances 0.02 s; later frame counts rely on
		// this.
		Assert.Equal(opened + 0.2f, Time.time, 3);
	}

	[Fact]
	public void HungerDrainsTheBarsUntilAPlayerExplodes()
	{
		Game.foodConsumption = 50;
		Play(50);
		// At consumption 50, 50 frames (1 s) leave Player 2's bar at half.
		Assert.Equal(0.5f, Food(Game.player2FoodImage), 3);
		Assert.False(Game.gameOverText.activeSelf);

		// Player 1 was fed by the level's pickup, so Player 2 starves first.
		Frames(60);
		Assert.False(Find("Player2"));
		Assert.True(Find("Player1"));
		Assert.True(Game.gameOverText.activeSelf && Game.restartButton.gameObject.activeSelf);
		Assert.Equal(1, Count("Effect"));
	}

	[Fact]
	public void OnlyTheFirstDeathCounts()
	{
		// A tiny maxFood empties a bar within five frames, yet only Player1 goes and one effect
		// appears, so a second death is ignored.
		Game.maxFood = 0.01f;
		Play(5);
		Assert.False(Find("Player1"));
		Assert.True(Find("Player2"));
		Assert.Equal(1, Count("Effect"));
	}

	[Fact]
	public void RestartReloadsThePausedScene()
	{
		Game.foodConsumption = 100;
		Play(60);
		Assert.Equal("Pandas: 1", Text(Game.pandaObject1));
		Game.OnRestartButton();
		Frames(1);

		Assert.Equal(0f, Time.timeScale);
		Assert.True(Find("InfoPanel") && Find("Player1") && Find("Player2"));
		Assert.False(Game.gameOverText.activeSelf || Game.restartButton.gameObject.activeSelf);
		// Game looks up GameController on each access, so after the reload it reads the fresh
		// scene's values.
		Assert.Equal("Pandas: 0", Text(Game.pandaObject1));
		Game.StartGame();
		Frames(1);
		Assert.Equal(0.9996f, Food(Game.player2FoodImage), 4);
	}

	[Fact]
	public void EnemySpawnsAfterTheFirstSpawnAboveThePlayers()
	{
		// 145 frames is 2.9 s, just short of the 3 s first spawn.
		float started = Play(145, Game.firstSpawn);
		Assert.DoesNotContain("Spawning", Output);
		while (!Output.Contains("Spawning") && Time.time < started + 4) {
			Frames(1);
		}
		Assert.Equal(3, Time.time - started, 1);
		Vector3 enemy = Host.Live.Single(o => o.GetComponent<Enemy>()).transform.position;
		Assert.Equal(0, enemy.x, 3);
		Assert.Equal(Find("Main Camera").transform.position.y + 8, enemy.y, 1);
	}

	[Fact]
	public void SpawnIntervalShrinksByAFifthDownToTheMinimum()
	{
		Game.spawnTime = 2.4f;
		Game.minSpawnTime = 2;
		Play(0, 1);
		var spawns = new List<float>();
		for (int i = 0; i < 500; i++) {
			int before = Output.Length;
			Frames(1);
			// Searching only past the earlier length counts the spawn printed in this frame alone.
			if (Output.IndexOf("Spawning", before) >= 0) {
				spawns.Add(Time.time);
			}
		}
		float[] intervals = spawns.Zip(spawns.Skip(1), (a, b) => b - a).Take(4).ToArray();
		// Spawns at 1, 3.4, 5.6, 7.6 and 9.6 s all fit in 500 frames (10 s). Each interval drops
		// 0.2 until it reaches the minimum of 2.
		Assert.Equal(new[] { 2.4, 2.2, 2.0, 2.0 }, intervals.Select(t => System.Math.Round(t, 1)));
	}

	[Fact]
	public void DamageThatEmptiesFoodEndsTheGame()
	{
		Game.maxFood = 0.4f;
		// With no consumption, only the bullet's damage can empty the 0.4 bar.
		Game.foodConsumption = 0;
		Play(1);
		Spawn(Bullet, 4, 3, -20);
		Frames(10);
		Assert.False(Find("Player2"));
		Assert.True(Game.gameOverText.activeSelf);
	}

	[Fact]
	public void ScoresReadPandasAndTruncatedDamage()
	{
		Play(1);
		Spawn(EnemyPrefab, 2.4f, 6.6f, 0, -7.5f);
		Spawn(EnemyPrefab.GetComponent<Enemy>().drop, 1, 6.6f, 0, -5);
		Frames(5);
		Assert.Equal(("Pandas: 0", "Damage: 0"), (Text(Game.pandaObject1), Text(Game.damageObject1)));
		Assert.Equal(("Pandas: 1", "Damage: 7"), (Text(Game.pandaObject2), Text(Game.damageObject2)));

		Spawn(EnemyPrefab, 2.4f, 6.6f, 0, -7.5f);
		Frames(1);
		// A second enemy raises the shown damage from 7 to 15.
		Assert.Equal("Damage: 15", Text(Game.damageObject2));
	}

	[Fact]
	public void PickupSwaysThenFillsTheFoodOfTheWormItTouches()
	{
		Game.foodConsumption = 50;
		Play(10);
		GameObject pickup = Host.Live.Single(o => o.GetComponent<Powerup>());
		// The pickup sways with z rotation 10·sin(time).
		Assert.Equal(10 * Mathf.Sin(Time.time), pickup.transform.rotation.eulerAngles.z, 3);

		// Waits at most 100 frames for the pickup to be destroyed.
		for (int i = 0; pickup && i < 100; i++) {
			Frames(1);
		}
		Frames(1);
		Assert.False(pickup);
		Assert.Equal(0.99f, Food(Game.player1FoodImage), 3);
		Assert.True(Food(Game.player2FoodImage) < 0.6f);
		Assert.Equal(("Pandas: 1", "Pandas: 0"), (Text(Game.pandaObject1), Text(Game.pandaObject2)));
	}

	[Fact]
	public void CameraFollowsThePlayersThenOnlyDrifts()
	{
		Play(1);
		Transform camera = Find("Main Camera").transform;
		Assert.Equal((0f, 7f, -20f), (camera.position.x, camera.position.y, camera.position.z));

		Find("Player2").transform.position = new Vector3(31, 3, 0);
		Frames(1);
		Assert.Equal((15f, 7f), (camera.position.x, camera.position.y));
		Assert.Equal(-28.8f, camera.position.z, 3);

		Game.foodConsumption = 10000;
		Frames(1);
		Vector3 before = camera.position;
		Frames(5);
		Assert.Equal((before.y, before.z), (camera.position.y, camera.position.z));
		// Once a player is gone, the camera keeps y and z and moves 2 units in x over five frames,
		// which is 20 per second.
		Assert.Equal(before.x + 2, camera.position.x, 3);
	}
}
