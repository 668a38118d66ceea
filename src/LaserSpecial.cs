/*
 * Falling pickup that, when the player touches it, arms the special laser on the scene object
 * named Laser_Gun for a random 3 to 9 seconds. It also plays a pickup clip unless sound is muted.
 * Contact with anything other than a missile or bullet spawns the explosion, slows the pickup and
 * removes it after a second, so shots pass through it.
 */
using UnityEngine;

public class LaserSpecial : MonoBehaviour
{
    public GameObject explosion;
    private int speed;
    private float rotation;
    private float z;
    public float timeDestroy;
    GameObject player;
    GameObject laserGun;

    AudioSource audioSource;
    public AudioClip[] audioClip;

    void Start()
    {
        Destroy(gameObject, timeDestroy);
        speed = Random.Range(1, 10);
        rotation = Random.Range(-5f, 5f);
        player = GameObject.Find("Player");
        // Both lookups happen once at spawn. If either object is missing at that moment, touching
        // the pickup grants nothing.
        laserGun = GameObject.Find("Laser_Gun");

        audioSource = GetComponent<AudioSource>();
        // The clip is chosen here but only played when the player touches the pickup.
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
            if (player && laserGun)
            {
                laserGun.GetComponent<Laser>().timeFireLaserSpecial = Random.Range(3, 10);
                laserGun.GetComponent<Laser>().laserSpecialOn = true;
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
