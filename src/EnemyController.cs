/*
 * Drives an enemy ship through a Rigidbody2D, alternating between two phases. In the idle phase it
 * descends. In the fire phase it stops moving vertically and spawns one gun prefab, chosen at
 * random once at start, every half second. Any trigger contact reverses its sideways drift. Player
 * contact also deals damage, spawns the explosion and removes the ship 0.2 seconds later.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    private Rigidbody2D rb2D;
    public GameObject explosion;
    public float dano;
    private int speed;
    private int speedY;
    private int speedX;
    public float timeDestroy;
    public float percentualX;
    public GameObject[] gun;
    private int gunID;
    private bool fire;
    private float timeFire;
    private float tFire;
    private float timeIdle;
    private float tIdle;
    private float timeBullet = 0.5f;
    private float tBullet;

    AudioSource audioSource;
    public AudioClip[] audioClip;

    void Start()
    {
        rb2D = GetComponent<Rigidbody2D>();
        Destroy(gameObject, timeDestroy);
        speed = Random.Range(1, 5);
        speedY = speed;
        if (Random.Range(0f, 1f) < percentualX)
        {
            // The integer range gives -7 to 6. When the roll fails, speedX stays 0 and the ship
            // falls straight down.
            speedX = Random.Range(-7, 7);
        }

        gunID = Random.Range(0, gun.Length);
        // These are integer ranges, so each phase lasts 1, 2, 3 or 4 seconds.
        timeFire = Random.Range(1, 5);
        timeIdle = Random.Range(1, 5);

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
        audioSource.Play();
    }

    void Update()
    {
        // The phase flips only when its timer reaches the limit. That timer then resets, so the
        // next time this phase comes round it counts from zero.
        if (fire)
        {
            tFire += Time.deltaTime;
            if (tFire >= timeFire)
            {
                tFire = 0;
                fire = false;
            }
        }
        else
        {
            tIdle += Time.deltaTime;
            if (tIdle >= timeIdle)
            {
                tIdle = 0;
                fire = true;
            }
        }

        if (fire)
        {
            speedY = 0;
            if (gun[gunID])
            {
                tBullet += Time.deltaTime;
                // With timeBullet at 0.5, this spawns roughly one shot per half second while
                // firing. tBullet is not reset when the phase changes.
                if (tBullet > timeBullet)
                {
                    Instantiate(gun[gunID], transform.position, Quaternion.identity);
                    tBullet = 0;
                }                
            }
        }
        else
        {
            speedY = speed;
        }

        // The Y speed is negated so that a positive speedY moves the ship down the screen. During
        // fire, speedY is 0, so only the sideways drift remains.
        rb2D.velocity = new Vector2(speedX, -speedY);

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
        speedX *= -1;

        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().Damage(dano);
            if (explosion)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }
            speedY = 2;
            Invoke("DestroyObject", 0.2f);
        }
    }
    void DestroyObject()
    {
        Destroy(gameObject);
    }
}
