/*
 * Fires a charged shot on key release. Holding keyShoot starts a charge once the cooldown has
 * passed. Releasing it fires with a strength that grows with hold time, then sets the next allowed
 * time.
 */
using UnityEngine;

namespace MiddleMan
{
	public class ChargedShooter:MonoBehaviour{
		public GameObject shotObject;
		public Rigidbody referenceRigidBody;
		public KeyCode keyShoot;

		private float nextShootTime = 0;
		public float timeBetweenShots = 0.5f;
		public float maxChargeTime = 3.0f;
		public float shotChargeStrength = 15;
		public float shotMinStrength = 5;
		/// <summary>
		/// A negative value means no charge is in progress.
		/// </summary>
		private float chargeStartTime = -1;

		void Start () {
		}
		void Awake () {
		}
		void Update () {
		}

		void FixedUpdate(){

			float currentTime = Time.time;

			if( Input.GetKey (keyShoot) ){

				if( chargeStartTime < 0 ){

					if ( currentTime > nextShootTime ) {
						chargeStartTime = currentTime;
					}
				
				}

			} else {

				if( chargeStartTime >= 0 ){
					float shootTime = currentTime - chargeStartTime;
					shootTime = shootTime < maxChargeTime ? shootTime : maxChargeTime;
					// With the defaults, a 1-second hold gives 5 + 15 = 20, and strength caps at
					// 50 after 3 seconds.
					float shootStrength = shotMinStrength + shootTime * shotChargeStrength;
					fire( shootStrength );
					nextShootTime = currentTime + timeBetweenShots;
					chargeStartTime = -1;
				}
			}
		}

		private void fire( float strength ){
			
			GameObject shot = (GameObject)Instantiate ( shotObject, transform.position, transform.rotation );
			// The reference body's velocity is added, so the shot keeps that body's motion.
			shot.rigidbody.velocity = referenceRigidBody.velocity + transform.forward * strength;
			
			shot.SetActive (true);
			// Activating the copy and its scripts lets it run even when the template is inactive
			// or disabled.
			foreach (MonoBehaviour script in shot.GetComponentsInChildren<MonoBehaviour>()) {
				script.enabled = true;		
			}
		}
	}
}
