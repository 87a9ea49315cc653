// The host's part: builds the game's one scene, as Unity would load it, with the names, tags and
// fields that the scripts look up. Effects and art are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class WormScene
{
	/// <summary>
	/// Registers the scene as level 0 and loads it. The first frame runs Start, which pauses.
	/// </summary>
	public static void Open()
	{
		Host.Levels.Clear();
		Host.Levels.Add(Build);
		Application.LoadLevel(0);
	}

	static void Build()
	{
		GameObject camera = Make("Main Camera", null, 0, 7);
		camera.transform.position = new Vector3(0, 7, -20);
		camera.AddComponent<ChaseCamera>();
		Make("ControlSettings", null, 0, 0, "ControlSettings").AddComponent<MiddleMan.ControlSettings>();
		Make("InfoPanel", null, 0, 0);
		GameObject terrain = Box("Terrain", null, 0, -5, 200, 10, "Terrain");
		terrain.layer = LayerMask.NameToLayer("Terrain");

		GameObject effect = Make("Effect", null, 0, 0);
		Host.Prefab(effect);
		GameObject bullet = Shot("Bullet", null, 0, 0.25f, effect);
		Host.Prefab(bullet);

		GameObject drop = Box("Pickup", null, 0, 0, 1, 1);
		drop.AddComponent<Rigidbody>();
		drop.AddComponent<Powerup>();
		Host.Prefab(drop);

		GameObject enemy = Box("Enemy", null, 0, 0, 2, 1, "Enemy");
		enemy.AddComponent<Rigidbody>();
		Enemy script = enemy.AddComponent<Enemy>();
		script.hit1 = Sound("hit1", enemy);
		script.hit2 = Sound("hit2", enemy);
		script.dead1 = Sound("dead1", enemy);
		script.dead2 = Sound("dead2", enemy);
		script.shoot1 = Sound("shoot1", enemy);
		script.shoot2 = Sound("shoot2", enemy);
		script.bullet = bullet;
		script.drop = drop;
		script.destroyEffect = effect;
		script.damageEffect = effect;
		script.hpBar = Make("HpBar", enemy, 0, 1);
		script.hpBarBack = Make("HpBarBack", enemy, 0, 1);
		script.hpBar.SetActive(false);
		script.hpBarBack.SetActive(false);
		script.eyes.Add(Make("Eye", enemy, -0.5f, 0.2f));
		script.eyes.Add(Make("Eye", enemy, 0.5f, 0.2f));
		Host.Prefab(enemy);

		GameController game = Make("GameController", null, 0, 0, "GameController").AddComponent<GameController>();
		game.player1FoodImage = Make("FoodBar1", null, 0, 0);
		game.player2FoodImage = Make("FoodBar2", null, 0, 0);
		game.pandaObject1 = Label("Pandas: 0");
		game.damageObject1 = Label("Damage: 0");
		game.pandaObject2 = Label("Pandas: 0");
		game.damageObject2 = Label("Damage: 0");
		game.gameOverText = Label("Game over");
		game.gameOverText.SetActive(false);
		game.restartButton = Make("RestartButton", null, 0, 0).AddComponent<Button>();
		game.restartButton.gameObject.SetActive(false);
		game.playerExplosion = effect;
		game.enemyObject = enemy;
		game.maxFood = 100;
		game.foodConsumption = 2;
		game.spawnTime = 5;
		game.minSpawnTime = 2;
		game.firstSpawn = 3;

		// The I-worm stands upright at x = -1: tail, body, head.
		GameObject player1 = Make("Player1", null, -1, 3);
		player1.AddComponent<Player1>();
		Hinge<IWormTailControl>(Box("Tail1", player1, -1, 1, 1, 2, "Player"));
		GameObject body1 = Box("Body1", player1, -1, 3, 1, 2, "Player");
		Hinge<MiddleMan.hingecontrol>(body1);
		body1.GetComponent<MiddleMan.hingecontrol>().keyJointUp = KeyCode.W;
		body1.GetComponent<MiddleMan.hingecontrol>().keyJointDown = KeyCode.S;
		Hinge<IWormHeadControl>(Box("Head1", player1, -1, 5, 1, 2, "Player"));
		Shooter(body1, KeyCode.Z, 90, effect);

		// The Y-worm stands upright at x = 1: body, head, and the two pincers on top.
		GameObject player2 = Make("Player2", null, 1, 3);
		player2.AddComponent<Player2>();
		GameObject body2 = Box("Body2", player2, 1, 1, 1, 2, "Player");
		Hinge<YWormHeadControl>(Box("Head2", player2, 1, 3, 1, 2, "Player"));
		Hinge<YWormPincerLeftControl>(Box("PincerLeft2", player2, 0.75f, 5, 0.5f, 2, "Player"));
		Hinge<YWormPincerRightControl>(Box("PincerRight2", player2, 1.25f, 5, 0.5f, 2, "Player"));
		Shooter(body2, KeyCode.M, -90, effect);

		Object.Instantiate(drop, new Vector3(-1, 10, 0), Quaternion.identity);
	}

	static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, 0);
		o.transform.SetParent(parent?.transform);
		return o;
	}

	static GameObject Box(string name, GameObject parent, float x, float y, float width, float height, string tag = "Untagged")
	{
		GameObject o = Make(name, parent, x, y, tag);
		o.transform.localScale = new Vector3(width, height, 1);
		o.AddComponent<Collider>();
		return o;
	}

	static GameObject Label(string text)
	{
		GameObject o = Make(text, null, 0, 0);
		o.AddComponent<Text>().text = text;
		return o;
	}

	static AudioSource Sound(string name, GameObject parent) => Make(name, parent, 0, 0).AddComponent<AudioSource>();

	/// <summary>
	/// A shot: a small trigger box with a body that falls, and its mover.
	/// </summary>
	static GameObject Shot(string name, GameObject parent, float x, float size, GameObject effect)
	{
		GameObject o = Box(name, parent, x, 3, size, size);
		o.GetComponent<Collider>().isTrigger = true;
		o.AddComponent<Rigidbody>();
		MiddleMan.ShotFreefallMover mover = o.AddComponent<MiddleMan.ShotFreefallMover>();
		mover.playerDamage = effect;
		mover.explosion = effect;
		return o;
	}

	/// <summary>
	/// The hinge's motor holds the unit speed and force that the control scales.
	/// </summary>
	static void Hinge<T>(GameObject segment) where T : Component, new()
	{
		HingeJoint joint = segment.AddComponent<HingeJoint>();
		joint.motor = new JointMotor { targetVelocity = 100, force = 10 };
		joint.useSpring = true;
		segment.AddComponent<T>();
	}

	/// <summary>
	/// A kinematic body and a shooter aimed up toward the other worm, with a hidden shot template.
	/// </summary>
	static void Shooter(GameObject body, KeyCode key, float turn, GameObject effect)
	{
		body.AddComponent<Rigidbody>().isKinematic = true;
		GameObject gun = Make("Gun", body, body.transform.position.x, 3);
		gun.transform.rotation = Quaternion.Euler(-70, turn, 0);
		MiddleMan.ChargedShooter shooter = gun.AddComponent<MiddleMan.ChargedShooter>();
		shooter.keyShoot = key;
		shooter.referenceRigidBody = body.rigidbody;
		shooter.shotObject = Shot("Shot", gun, gun.transform.position.x, 0.5f, effect);
		shooter.shotObject.GetComponent<MiddleMan.ShotFreefallMover>().enabled = false;
		shooter.shotObject.SetActive(false);
	}
}
