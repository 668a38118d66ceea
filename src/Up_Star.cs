/*
 * Falling health pickup. At start it picks a random fall speed, heal amount and spin step, and
 * schedules its own removal after timeDestroy seconds. Touching the Player raises playerHealth on
 * the GameController of the object named MainScreen, capped at maxHealth, and plays the chosen
 * clip unless sound is muted. Any trigger other than a Missile or Bullet spawns the explosion,
 * slows the fall to 2 and removes the object one second later.
 */
using UnityEngine;

public class Up_Star : MonoBehaviour
{

    public GameObject explosion;
    private float healthAdd;
    private int speed;
    private float rotation;
    private float z;
    public float timeDestroy;
    private AudioSource audioSource;

    public AudioClip[] audioClip;

    // Use this for initialization
    void Start()
    {
        Destroy(this.gameObject, timeDestroy);
        // The int overload excludes the maximum, so speed is 1 to 9. The float overload below
        // gives healthAdd from 0.5 to 5.
        speed = Random.Range(1, 10);
        healthAdd = Random.Range(0.5f, 5);
        rotation = Random.Range(-10f, 10f);
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        // The spin step is added once per frame, not scaled by time. For example, a step of 5 at
        // 60 fps turns about 300 degrees per second.
        z = z + rotation;
        transform.position = new Vector3(transform.position.x, transform.position.y - (speed * Time.deltaTime), transform.position.z);
        transform.localRotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, z);
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Example: playerHealth 8 with healthAdd 3 and maxHealth 10 is set to 10, while
            // healthAdd 1 gives 9. An object named MainScreen with a GameController must exist.
            if (GameObject.Find("MainScreen").GetComponent<GameController>().playerHealth + healthAdd > GameObject.Find("MainScreen").GetComponent<GameController>().maxHealth)
            {
                GameObject.Find("MainScreen").GetComponent<GameController>().playerHealth = GameObject.Find("MainScreen").GetComponent<GameController>().maxHealth;
            }
            else
            {
                GameObject.Find("MainScreen").GetComponent<GameController>().playerHealth += healthAdd;
            }

            if (PlayerPrefs.GetInt("Mute_Sound") != 1)
            {
                audioSource.Play();
            }

        }

        // Missiles and bullets pass through; any other trigger starts the explosion.
        if (!other.CompareTag("Missile") && !other.CompareTag("Bullet"))
        {
            if (explosion != null)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }

            // A Player touch also reaches this point, because only the Missile and Bullet tags are
            // excluded. The pickup keeps falling at speed 2 until DestroyObject runs one second
            // later.
            speed = 2;

            Invoke("DestroyObject", 1f);
        }
    }

    void DestroyObject()
    {
        Destroy(gameObject);
    }

}
