// The host's part: plays the scene from typed commands, one a line, until the input ends, and after
// each prints one status line of what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

WormScene.Open();
Host.Frame();
Status();
for (string line; (line = Console.ReadLine()) != null; ) {
	GameController game = GameObject.Find("GameController").GetComponent<GameController>();
	string[] words = line.ToUpper().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (line.Trim() == "start" && GameObject.Find("InfoPanel")) {
		game.StartGame();
	} else if (line.Trim() == "restart" && game.restartButton.gameObject.activeSelf) {
		// The reloaded level runs its Start, which pauses, before the next command.
		game.OnRestartButton();
		Host.Frame();
	} else if (words.Length > 0 && int.TryParse(words[0], out int frames) && words.Skip(1).All(Enum.GetNames<KeyCode>().Contains)) {
		Host.Keys.UnionWith(words.Skip(1).Select(Enum.Parse<KeyCode>));
		for (int i = 0; i < frames; i++) {
			Host.Frame();
		}
		Host.Keys.Clear();
	} else {
		Console.WriteLine("Can't use this now: " + line);
	}
	Status();
}

static void Status()
{
	GameController game = GameObject.Find("GameController").GetComponent<GameController>();
	var live = Host.Live;
	string Text(GameObject o) => o.GetComponent<Text>().text;
	string joints = string.Join(" ", live.Select(o => o.GetComponent<HingeJoint>()).Where(j => j).Select(j =>
		$"{j.gameObject.name} {j.motor.targetVelocity:0}/{j.motor.force:0.#} motor {(j.useMotor ? "on" : "off")} spring {(j.useSpring ? "on" : "off")}"));
	Console.WriteLine($"t={Time.time:0.00} food {game.player1FoodImage.transform.localScale.x:0.000} {game.player2FoodImage.transform.localScale.x:0.000}"
		+ $" | 1: {Text(game.pandaObject1)} {Text(game.damageObject1)} | 2: {Text(game.pandaObject2)} {Text(game.damageObject2)}"
		+ $" | game over {(game.gameOverText.activeSelf ? "shown" : "hidden")}, restart {(game.restartButton.gameObject.activeSelf ? "shown" : "hidden")}"
		+ $" | enemies {live.Count(o => o.GetComponent<Enemy>())} pickups {live.Count(o => o.GetComponent<Powerup>())}"
		+ $" | camera {GameObject.Find("Main Camera").transform.position} | {joints}");
}
