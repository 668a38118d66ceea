/*
 * Projectile that moves straight up when fired by the player and straight down otherwise, at a
 * fixed speed. On trigger contact it damages an Enemy_Health target if the player fired it, or the
 * Player if an enemy fired it. It then spawns the explosion and destroys itself at once.
 */
using UnityEngine;

public class Laser_2 : MonoBehaviour
{
    public GameObject explosion;
    public float dano;
    public int speed;
    public float timeDestroy;
    public bool playerShot;

    AudioSource audioSource;
    public AudioClip[] audioClip;

    void Start()
    {
        Destroy(gameObject, timeDestroy);

        // When sound is muted at spawn, audioSource is never fetched and this shot plays no sound.
        if (PlayerPrefs.GetInt("Mute_Sound") != 1)
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
            audioSource.Play();
        }
    }

    void Update()
    {
        if (playerShot)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y + speed * Time.deltaTime, transform.position.z);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
        }
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (playerShot)
        {
            if (other.CompareTag("Enemy"))
            {
                other.GetComponent<Enemy_Health>().AplicarDano(dano);
            }
        }
        else
        {
            if (other.CompareTag("Player"))
            {
                other.GetComponent<Player>().Damage(dano);
            }
        }

        // This is reached for every contact, so hitting a non-target tag still uses up the
        // projectile, without dealing damage.
        if (explosion)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
        }
        Destroy(gameObject);
    }
}
