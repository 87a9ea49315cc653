/*
 * Runs a two-player match in which each player's food drains over time and the game ends when it
 * reaches zero. Enemies spawn over the players' average x at shrinking intervals, and score text
 * tracks pandas and damage. Start wires inspector objects to players 0 and 1 and pauses time until
 * StartGame is called. Other objects call AddFood, Damage, AddPanda and AddDamage by player index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	/// <summary>
	/// Holds per-player state; food also serves as health, since Damage subtracts from it.
	/// </summary>
	public class Player {

		public float damage = 0;
		public int pandas = 0;

		public float food;
		public GameObject foodImage;
		public GameObject gameObject;

		public GameObject pandaScore;
		public GameObject damageScore;

		public Player(float maxFood){
			food = maxFood;
		}
	}

	public GameObject player1FoodImage;
	public GameObject player2FoodImage;
	public GameObject playerExplosion;
	public float maxFood;
	public float foodConsumption;
	public GameObject enemyObject;

	public GameObject gameOverText;
	public Button restartButton;

	public float spawnTime;
	public float minSpawnTime;
	public float firstSpawn;

	public GameObject pandaObject1;
	public GameObject pandaObject2;
	public GameObject damageObject1;
	public GameObject damageObject2;

	private float spawnTimer;
	private bool gameOver;

	private GameObject mainCamera;

	private List <Player> players = new List<Player>();
	
	void Start () {
		players.Add (new Player (maxFood));
		players.Add (new Player (maxFood));
		
		players [0].foodImage = player1FoodImage;
		players [1].foodImage = player2FoodImage;

		players [0].gameObject = GameObject.Find ("Player1");
		players [1].gameObject = GameObject.Find ("Player2");

		players [0].pandaScore = pandaObject1;
		players [1].pandaScore = pandaObject2;
		
		players [0].damageScore = damageObject1;
		players [1].damageScore = damageObject2;

		mainCamera = GameObject.Find("Main Camera");

		spawnTimer = firstSpawn;

		// FixedUpdate doesn't run at a time scale of zero, so food and spawning stay frozen until
		// StartGame sets the scale to 1.
		Time.timeScale = 0f;
	}

	void FixedUpdate () {
		
		if (gameOver) {
			return;		
		}
		
		foreach (Player player in players) {
			// Inside FixedUpdate, deltaTime is the fixed step.
			player.food -= foodConsumption * Time.deltaTime;
			player.foodImage.transform.localScale = new Vector3 (player.food / maxFood, 0.1f, 1);

			if (player.food <= 0) {
				KillPlayer (player);
			}
		}
		spawnTimer -= Time.deltaTime;
		if (spawnTimer <= 0) {

			// The timer restarts from the current interval, and the interval then shrinks by 0.2
			// down to minSpawnTime. With 3 and 1, the gaps after firstSpawn run 3, 2.8, 2.6 and so
			// on, down to 1.
			spawnTimer = spawnTime;
			spawnTime = Mathf.Max( spawnTime - 0.2f, minSpawnTime );
		
			SpawnEnemy( );
		}
	}

	private void SpawnEnemy () {
		Debug.Log ("Spawning");
		float averagePosition = 0;
		foreach (Player player in players) {
			averagePosition += player.gameObject.transform.position.x;
		}
		averagePosition /= players.Count;

		// Spawns 8 units above the camera, at the first player's depth.
		Instantiate (enemyObject, 
		                         new Vector3 (averagePosition,
		             				mainCamera.transform.position.y + 8,
		                             players[0].gameObject.transform.position.z), 
		                         Quaternion.identity);
	}
	
	public void AddFood( int player ) {
		players [player].food = maxFood;
	}
	
	public void Damage( int player, float amount ) {
		players [player].food -= amount;
		
		if (players [player].food <= 0) {
			KillPlayer( player );
		}
	}
	
	private void KillPlayer( Player player ) {

		// Only the first death counts; later calls return at once.
		if (gameOver) {
			return;		
		}

		player.food = 0;
		gameOver = true;

		// gameOver is already set, so without playerExplosion the match stops with no explosion
		// and no restart button.
		if (playerExplosion != null) {
			Instantiate (playerExplosion, player.gameObject.transform.position, player.gameObject.transform.rotation);
			Destroy (player.gameObject);
			gameOverText.SetActive (true);
			restartButton.gameObject.SetActive (true);
		}
	}

	private void KillPlayer( int player ){
		KillPlayer (players [player]);
	}
	
	public void OnRestartButton () {
		Application.LoadLevel (0);
	}
	
	public void AddPanda( int player ){
		players [player].pandas++;
		players [player].pandaScore.GetComponent< Text >().text = "Pandas: " + players [player].pandas;
	}
	
	public void AddDamage( int player, float damage ){
		players [player].damage += damage;
		// Damage is shown truncated to a whole number.
		players [player].damageScore.GetComponent< Text >().text = "Damage: " + (int)players [player].damage;
	}
	
	public void StartGame (){
		GameObject.Find ("InfoPanel").SetActive (false);
		Time.timeScale = 1;
	}
}
