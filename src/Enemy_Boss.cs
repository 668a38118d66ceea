/*
 * Drives a boss that enters from above, settles near the top and alternates between standing still
 * and drifting sideways. It reverses at the side limits and on any collision. Each frame, Update
 * turns its phase timers and the public death flag into a Rigidbody2D velocity. Once death is set,
 * a coroutine flashes the sprite and spawns explosions while the boss stops, later falls, and is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy_Boss : MonoBehaviour
{
    private Rigidbody2D rb2D;
    private SpriteRenderer sprite;
    public GameObject[] explosion;

    private int speedY;
    private int speedX;
    private int currentSpeedX;
    private bool moveX;
    private float timeMoveX;
    private float tMoveX;
    private float timeIdle;
    private float tIdle;

    private AudioSource audioSource;
    public AudioClip[] audioClip;

    public bool death;
    private float timeDeath = 4.0f;
    private float tDeath;

    private bool explosionsStarted;

    void Start()
    {
        transform.position = new Vector3(0.0f, 8.0f, 0.0f);
        rb2D = GetComponent<Rigidbody2D>();
        sprite = GetComponent<SpriteRenderer>();

        // Integer Random.Range excludes its maximum, so speedX is -3 to 3 and can be 0 (a boss
        // that never drifts), and the phase timers are whole seconds from 1 to 10 and 1 to 15.
        speedX = Random.Range(-3, 4);
        timeMoveX = Random.Range(1, 11);
        timeIdle = Random.Range(1, 16);

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
        audioSource.Play();
    }

    void Update()
    {
        if (death == true)
        {
            currentSpeedX = 0;
            gameObject.tag = "Untagged";
            // The flag keeps the coroutine and the 15 s destroy from starting again on each later
            // frame.
            if (explosionsStarted == false)
            {
                StartCoroutine(Explosions());
                Destroy(gameObject, 15.0f);
                explosionsStarted = true;
            }
            tDeath += Time.deltaTime;
            if (tDeath >= timeDeath)
            {
                speedY = 3;
            }
        }
        else
        {
            // From the start height of 8, descending at 1 unit/s takes about 3 s to reach 5.
            if (transform.position.y > 5.0f)
            {
                speedY = 1;
            }
            else
            {
                speedY = 0;
            }

            // Speed is assigned when a phase ends, so the boss stands still while moveX is true
            // and drifts at speedX for timeIdle seconds while it is false; the first idle phase is
            // still because currentSpeedX starts at 0.
            if (moveX == true)
            {
                tMoveX += Time.deltaTime;
                if (tMoveX >= timeMoveX)
                {
                    currentSpeedX = speedX;
                    tMoveX = 0.0f;
                    moveX = !moveX;
                }
            }
            else
            {
                tIdle += Time.deltaTime;
                if (tIdle >= timeIdle)
                {
                    currentSpeedX = 0;
                    tIdle = 0.0f;
                    moveX = !moveX;
                }
            }
        }

        // Past an edge, both speeds flip once when heading outward, so a drift that has not started
        // yet also heads back inward.
        if ((transform.position.x < -1.5f && speedX < 0) || (transform.position.x > 1.5f && speedX > 0))
        {
            speedX = -speedX;
            currentSpeedX = -currentSpeedX;
        }

        rb2D.velocity = new Vector2(currentSpeedX, -speedY);

        // The setting is read every frame, so a change takes effect on the next frame.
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
        // Touching the player only spawns an explosion here.
        if (other.CompareTag("Player"))
        {
            if (explosion != null)
            {
                Instantiate(explosion[Random.Range(0, explosion.Length)], 
                    transform.position, Quaternion.identity);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        speedX = -speedX;
        currentSpeedX = -currentSpeedX;
    }

    IEnumerator Explosions()
    {
        // Each pass waits 0.2 s and i steps by 0.1 up to 10, so about 100 passes take some 20 s,
        // longer than the 15 s destroy delay that ends the coroutine with the object.
        for (float i = 0; i < 10.0f; i += 0.1f)
        {
            if (explosion != null)
            {
                Instantiate(explosion[Random.Range(0, explosion.Length)],
                    transform.position, Quaternion.identity);
            }
            sprite.color = Color.red;
            yield return new WaitForSeconds(0.1f);
            sprite.color = Color.white;
            yield return new WaitForSeconds(0.1f);
            sprite.color = Color.red;
        }
    }
}
