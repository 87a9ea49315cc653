/*
 * Makes a pickup that rocks about its z axis. When a Player-tagged object touches it, it credits
 * food and a panda to that player's index in the GameController and then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Powerup : MonoBehaviour
{
    public enum PowerupType { RANDOM, FOOD, WEAPON}
    public Material foodMaterial;
    public Material weaponMaterial;

    private GameController gameController;
    private PowerupType type;
    private Vector3 rot;


    // Start is called before the first frame update
    void Start()
    {
        // The starting angles are kept so the swing in Update is relative to the placed rotation.
        rot = transform.rotation.eulerAngles;
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        type = PowerupType.FOOD;
        if (type == PowerupType.RANDOM)
        {
            type = (PowerupType)Random.Range(1, 3);
            if (type == PowerupType.WEAPON)
            {
                this.renderer.material = weaponMaterial;
            }
            else if (type == PowerupType.FOOD)
            {
                this.renderer.material = foodMaterial;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The z angle swings up to 10 degrees either side of its start, repeating about every 6.28
        // seconds.
        transform.rotation = Quaternion.Euler(rot[0], rot[1], rot[2] + 10 * Mathf.Sin(Time.time));
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            // Player1 maps to index 0 and Player2 to index 1. A Player-tagged object with neither
            // still destroys the pickup, but nothing is credited.
            if (collision.gameObject.GetComponentInParent<Player1>())
            {
                gameController.AddFood(0);
                gameController.AddPanda(0);
            }
            else if (collision.gameObject.GetComponentInParent<Player2>())
            {
                gameController.AddFood(1);
                gameController.AddPanda(1);
            }
            
            Destroy(this.gameObject);
        }
    }
}
