/*
 * Moves an obstacle straight down at a random speed, spinning it if rotate is set, and plays a
 * random clip when it spawns. A trigger hit by the player damages the player. Any trigger hit
 * spawns the explosion, slows the fall and removes the object one second later. Otherwise it
 * expires after timeDestroy.
 */
using UnityEngine;

public class Asteroids : MonoBehaviour
{
    public GameObject explosion;
    public float dano;
    private int speed;
    private float rotation;
    private float z;
    public float timeDestroy;
    public bool rotate;

    AudioSource audioSource;
    public AudioClip[] audioClip;

    void Start()
    {
        Destroy(gameObject, timeDestroy);
        // Integer Random.Range excludes its upper bound, so speed is 1 to 9 units per second.
        speed = Random.Range(1, 10);

        if (rotate)
        {
            rotation = Random.Range(-10f, 10f);
        }

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
        audioSource.Play();
    }

    void Update()
    {
        // z grows by rotation once per frame. With rotate off, rotation stays 0 and the object
        // does not spin.
        z += rotation;
        transform.position = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
        transform.localRotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, z);

        if (PlayerPrefs.GetInt("Mute_Sound") == 1)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = false;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().Damage(dano);
        }
        if (explosion)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
        }
        speed = 2;
        Invoke("DestroyObject", 1f);
    }
    void DestroyObject()
    {
        Destroy(gameObject);
    }
}
