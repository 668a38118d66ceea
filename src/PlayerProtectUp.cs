/*
 * Falling pickup that turns on the player's shield when touched, resetting both shield timers to
 * zero. It also plays a pickup clip unless sound is muted. Contact with anything but a missile or
 * bullet spawns the explosion, slows the fall to 2 and removes the pickup after one second.
 */
using UnityEngine;

public class PlayerProtectUp : MonoBehaviour
{
    public GameObject explosion;
    private int speed;
    private float rotation;
    private float z;
    public float timeDestroy;
    GameObject player;

    AudioSource audioSource;
    public AudioClip[] audioClip;

    void Start()
    {
        Destroy(gameObject, timeDestroy);
        // The integer range gives a fall speed of 1 to 9.
        speed = Random.Range(1, 10);
        rotation = Random.Range(-5f, 5f);
        // The Player is found by object name once at spawn. If none exists at that moment,
        // touching the pickup does not change the shield.
        player = GameObject.Find("Player");

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
    }

    void Update()
    {
        z += rotation;
        transform.position = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
        transform.localRotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, z);
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if (player)
            {
                player.GetComponent<Player>().tProtectOn = 0;
                player.GetComponent<Player>().tProtectOff = 0;
                player.GetComponent<Player>().protectPlayer = true;
            }
            
            if (PlayerPrefs.GetInt("Mute_Sound") != 1)
            {
                audioSource.Play();
            }
        }

        if (!other.CompareTag("Missile") && !other.CompareTag("Bullet"))
        {
            if (explosion)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }
            speed = 2;
            Invoke("DestroyObject", 1f);
        }
    }
    void DestroyObject()
    {
        Destroy(gameObject);
    }
}
