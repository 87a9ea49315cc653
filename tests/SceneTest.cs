using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the game's scene through the example's own scene code, and reads what the game prints.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(output);
		Host.Keys.Clear();
		WormScene.Open();
	}

	protected static GameController Game => GameObject.Find("GameController").GetComponent<GameController>();
	protected static GameObject EnemyPrefab => Game.enemyObject;
	protected static GameObject Bullet => EnemyPrefab.GetComponent<Enemy>().bullet;
	protected string Output => output.ToString();

	protected static GameObject Find(string name) => GameObject.Find(name);
	protected static string Text(GameObject o) => o.GetComponent<Text>().text;
	protected static float Food(GameObject bar) => bar.transform.localScale.x;
	protected static HingeJoint Joint(string name) => Find(name).GetComponent<HingeJoint>();
	protected static int Count(string name) => Host.Live.Count(o => o.name == name);

	/// <summary>
	/// Holds the keys for the frames, then lets go; the next frame sees the release.
	/// </summary>
	protected static void Frames(int count, params KeyCode[] keys)
	{
		Host.Keys.UnionWith(keys);
		for (int i = 0; i < count; i++) {
			Host.Frame();
		}
		Host.Keys.Clear();
	}

	/// <summary>
	/// Presses start and runs the frames; returns the time it started. Enemies spawn only when asked for.
	/// </summary>
	protected static float Play(int count, float firstSpawn = 1000)
	{
		Game.firstSpawn = firstSpawn;
		Frames(1);
		Game.StartGame();
		float started = Time.time;
		Frames(count);
		return started;
	}

	protected static GameObject Spawn(GameObject prefab, float x, float y, float vx = 0, float vy = 0)
	{
		var o = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		o.rigidbody.velocity = new Vector3(vx, vy, 0);
		return o;
	}

	protected static void AssertMotor(string joint, float speed, float force)
	{
		HingeJoint hinge = Joint(joint);
		Assert.Equal((speed, force, speed != 0, speed == 0), (hinge.motor.targetVelocity, hinge.motor.force, hinge.useMotor, hinge.useSpring));
	}
}
