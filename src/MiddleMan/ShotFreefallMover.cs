/*
 * Gives a shot a limited life and decides what happens when its trigger touches something,
 * reporting player hits to the scene's GameController. Update ages the shot and destroys it after
 * maxLifeTime seconds. OnTriggerEnter checks terrain first, then ignores other contacts in the
 * shot's first 0.05 seconds. After that it damages a player by index, or spawns an explosion and
 * removes an enemy.
 */
using UnityEngine;

namespace MiddleMan
{
    public class ShotFreefallMover : MonoBehaviour
    {
        public GameObject playerDamage;
        public GameObject explosion;
        public GameObject playerExplosion;

        public float maxLifeTime = 10.0f;

        private GameController gameController;
        private float lifeTime;

        // Start is called before the first frame update
        void Start()
        {
            // Needs an object tagged GameController with a GameController on it or on a child.
            gameController = GameObject.FindGameObjectWithTag("GameController").GetComponentInChildren<GameController>();
        }

        // Update is called once per frame
        void Update()
        {
            // lifeTime also serves as the launch timer read by OnTriggerEnter.
            lifeTime += Time.deltaTime;
            if (lifeTime > maxLifeTime)
            {
                Destroy(this.gameObject);
            }
        }

        void FixedUpdate()
        {

        }

        void OnTriggerEnter(Collider other)
        {
            // Terrain is checked before the launch guard, so a shot spawned inside terrain is
            // removed at once.
            if (other.tag == "Terrain")
            {
                Destroy(this.gameObject);
            }

            // not yet launched
            if ( lifeTime < 0.05f )
            {
                return;
            }

            if (other.tag == "Terrain")
            {
                Destroy(this.gameObject);
            }
            if (other.tag == "Boundary")
            {
                return;
            }
            // Object launching the shot
            if ( other.GetComponentInParent<Player1>() || other.GetComponentInParent<Player2>() )
            {
                // Player1 maps to index 0 and Player2 to index 1, and each hit passes 0.5 to
                // GameController.Damage.
                if (other.GetComponentInParent<Player1>())
                {
                    gameController.Damage(0, 0.5f);
                }
                else if (other.GetComponentInParent<Player2>())
                {
                    gameController.Damage(1, 0.5f);
                }

                if( playerDamage != null )
                {
                    Instantiate(playerDamage, other.transform.position, other.transform.rotation);
                }
            }
            else if (other.tag == "Enemy")
            {
                
                if ( explosion != null )
                {
                    Instantiate(explosion, other.transform.position, other.transform.rotation);
                }
            }

            // Destroy takes effect at the end of the frame, so the checks below still run after an
            // earlier Destroy in this method.
            if ( other.tag == "Player" )
            {
                Destroy(this.gameObject);
            }
            if (other.tag == "Enemy" )
            {
                // The enemy is removed along with the shot, after its explosion was spawned above.
                Destroy(other.gameObject);
                Destroy(this.gameObject);
            }
        }
    }


}
