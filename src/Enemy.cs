/*
 * Drives a hovering enemy that holds itself above terrain, drifts toward the nearer player and
 * shoots at that player when in range. Update handles the hovering and a reload countdown.
 * getTarget both picks a target and pushes the enemy sideways when no player is close.
 * OnCollisionEnter subtracts impact speed from hitpoints, credits it to the striking player
 * through GameController, and spawns hit or death effects.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {

	public AudioSource hit1;
	public AudioSource hit2;
	public AudioSource dead1;
	public AudioSource dead2;
	public AudioSource shoot1;
	public AudioSource shoot2;

	public GameObject bullet;
	public GameObject drop;

	float maxLoadTime = 4;
	float loadTime = 4;

	float targetHeight;

	private float hitpoints;
	private GameController gameController;

	private List< GameObject > players = new List< GameObject >();

	private int terrainLayer = -1;

	public GameObject destroyEffect;
	public GameObject damageEffect;
	public GameObject hpBar;
	public GameObject hpBarBack;

	private float maxHitpoints = 100;

	private float range = 12;

	public List <GameObject> eyes = new List<GameObject> ();

	void Start () {
		hitpoints = maxHitpoints;
		// Integer arguments give a whole height from 5 to 8.
		targetHeight = Random.Range (5, 9);
		players.Add (GameObject.Find ("Player1"));
		players.Add (GameObject.Find ("Player2"));
		gameController = GameObject.Find ("GameController").GetComponent<GameController>();
	}

	void Update () {

		for (int i=0; i<eyes.Count; i++) {
			GameObject eye = eyes[i];
			Vector3 pos = eye.transform.position;
			// The first eye sways opposite to the others, nudging z by a tiny sine each frame.
			pos.z += 0.002f*Mathf.Sin(4*Time.time*(i==0?1:-1));
			eye.transform.position = pos;
		}

		if (terrainLayer == -1) {
			// The layer mask is resolved once, on the first Update; -1 marks it as not yet
			// computed.
			terrainLayer = 1 << LayerMask.NameToLayer ("Terrain");
		}

		RaycastHit hit;
		if (Physics.Raycast (transform.position, -Vector3.up, out hit, Mathf.Infinity, 
		                     terrainLayer) && hit.distance < targetHeight) {
			rigidbody.AddForce( new Vector3(0,35,0) );
		}

		loadTime -= Time.deltaTime;
		// The timer keeps running below zero until a target appears, so the enemy fires at once
		// when a player comes in range.
		if (loadTime < 0) {
			GameObject target = getTarget ();
			if (target != null) {
				fire (target);
				loadTime = maxLoadTime;
			}
		}
	}

	private GameObject getTarget () {
		// Once either player is gone, the enemy stops aiming and stops moving toward anyone.
		if (players [0] == null || players [1] == null) {
			return null;
		}
		float minDistance = 999f;
		GameObject minObject = null;

		foreach (GameObject player in players) {
			if( player == null ){
				return null;
			}
			float distance = (transform.position - player.transform.position).magnitude;
			if (minObject == null || distance < minDistance) {
				minObject = player;
				minDistance = distance;
			}
		}
		// Within range 12 the nearest player is returned. Otherwise the enemy is pushed toward
		// that player, but only while its speed is under 8.
		if (minDistance <= range) {
			return minObject;		
		} else {
			if(rigidbody.velocity.magnitude < 8){
				if(minObject.transform.position.x - transform.position.x > 0){
					rigidbody.AddForce(new Vector3(200,0,0));
				} else {
					rigidbody.AddForce(new Vector3(-200,0,0));
				}
			}
		}

		return null;
	}

	private void fire(GameObject target) {
		Vector3 direction = target.transform.position - transform.position;
		direction.Normalize ();

		GameObject bullet1 = (GameObject)Instantiate(bullet, transform.position, Quaternion.Euler(0,90,0));
		bullet1.rigidbody.AddForce ( 500*direction );
		bullet1.transform.localScale *= 4;

		if (Random.Range(0,2) == 0) {
			shoot1.Play ();
		} else {
			shoot2.Play();
		}
	}

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Terrain" ){
			// Impact speed is subtracted directly: a hit at speed 25 takes 100 hitpoints to 75 and
			// sets the bar scale to 0.75.
			hitpoints -= collision.relativeVelocity.magnitude;

			if (collision.gameObject.GetComponentInParent<Player1> ()) {
				gameController.AddDamage (0, collision.relativeVelocity.magnitude);
			} else if (collision.gameObject.GetComponentInParent<Player2> ()) {
				gameController.AddDamage (1, collision.relativeVelocity.magnitude);
			}

			hpBar.SetActive(true);
			hpBarBack.SetActive(true);
		
			if (hitpoints <= 0) {
				// Without destroyEffect, an enemy at zero hitpoints stays alive and gets no bar
				// update or hit effects.
				if (destroyEffect != null) {

					// Only values 7 to 9 leave a drop, a three in ten chance.
					if( Random.Range(0,10) > 6){
						Instantiate (drop, transform.position + new Vector3(0,7,0), transform.rotation);
						dead1.Play();
						Debug.Log("DEAD 1");
					} else {
						dead2.Play();
						Debug.Log("DEAD 2");
					}

					Instantiate (destroyEffect, transform.position + new Vector3(0,0,3), transform.rotation);
					Destroy (gameObject);
				}
			} else {
				hpBar.transform.localScale = new Vector3(hitpoints/maxHitpoints, 1, 1);

				if(collision.relativeVelocity.magnitude > 10){
					hit1.Play();
				} else if ( collision.relativeVelocity.magnitude > 2){
					hit2.Play();
				}


				Instantiate (damageEffect, transform.position, transform.rotation);
			}
		}
	}
}
