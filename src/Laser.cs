/*
 * Draws a beam from this object along its up axis while atirar is set, spawns light and explosion
 * effects where the beam ends, and damages an enemy it hits. Each Update first applies the saved
 * Mute_Sound flag, then casts a ray against layerInimigo, then advances three separate timers:
 * special-shot spawning, the repeating firing sound, and the countdown that turns laserSpecialOn
 * off. The line renderer and light start hidden and are shown only on frames where the beam fires.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{

    public GameObject laserSpecial;
    public bool laserSpecialOn;
    /// <summary>
    /// Seconds between special spawns. The timer must exceed this value, so at 60 fps a spawn comes
    /// about every six or seven frames.
    /// </summary>
    private float timeLaserSpecial = 0.1f;
    private float tLaserSpecial;
    /// <summary>
    /// Flips on each spawn, so spawns alternate between 0.5 above the origin and the origin itself.
    /// </summary>
    private bool laserSpecialLeft;
    /// <summary>
    /// Seconds laserSpecialOn stays true before the countdown at the end of Update clears it.
    /// </summary>
    public float timeFireLaserSpecial;
    private float tFireLaserSpecial;

    private LineRenderer meuLineRenderer;
    private Light luzEmisor;
    /// <summary>
    /// Beam length in world units. It is both the raycast distance and the distance to the endpoint
    /// drawn on a miss.
    /// </summary>
    public float tamanhoDoLaser = 5.0f;
    public float dano;
    public LayerMask layerInimigo;
    public GameObject explosion;
    public GameObject lightExplosion;
    public bool atirar;

    private AudioSource audioSource;
    public AudioClip[] audioClip;
    private float tBullet;
    /// <summary>
    /// The firing sound replays each time the accumulated time passes 0.1 seconds.
    /// </summary>
    private float timeBullet = 0.1f;

    void Start()
    {
        meuLineRenderer = GetComponent<LineRenderer>();
        meuLineRenderer.enabled = false;
        luzEmisor = GetComponent<Light>();
        luzEmisor.enabled = false;
        audioSource = GetComponent<AudioSource>();
        // One clip is picked at start and reused for every shot. An empty audioClip array makes
        // this index throw.
        audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];

    }

    void Update()
    {

        if (PlayerPrefs.GetInt("Mute_Sound") == 1)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = false;
        }

        // Endpoint used on a miss. For example, at (0,0) facing up with tamanhoDoLaser 5, this is
        // (0,5).
        Vector2 meuraio2D = transform.position + transform.up * tamanhoDoLaser;

        // The cast runs every frame, even when not firing. Only colliders on layerInimigo stop the
        // beam.
        RaycastHit2D acerto = Physics2D.Raycast(transform.position, transform.up, tamanhoDoLaser, layerInimigo);

        if(atirar)
        {
            meuLineRenderer.enabled = true;
            luzEmisor.enabled = true;

            if (acerto)
            {
                meuLineRenderer.SetPosition(0, transform.position);
                meuLineRenderer.SetPosition(1, acerto.point);
                meuLineRenderer.startWidth = 0.3f;
                meuLineRenderer.endWidth = 0.3f;

                // The range is set on the referenced lightExplosion object before each copy is
                // made, so copies get 1.5 on a hit and 0.7 on a miss.
                lightExplosion.GetComponent<Light>().range = 1.5f;

                Instantiate(lightExplosion, acerto.point, Quaternion.identity);

                Instantiate(explosion, acerto.point, Quaternion.identity);

                // Only objects tagged Enemy take damage, and dano is applied once for each frame
                // the beam stays on them.
                if (acerto.collider.tag == "Enemy")
                {
                    acerto.collider.GetComponent<Enemy_Health>().AplicarDano(dano);
                }
            }
            else
            {
                meuLineRenderer.enabled = true;
                luzEmisor.enabled = true;
                meuLineRenderer.SetPosition(0, transform.position);
                meuLineRenderer.SetPosition(1, meuraio2D);
                meuLineRenderer.startWidth = 0.3f;
                meuLineRenderer.endWidth = 0.3f;

                lightExplosion.GetComponent<Light>().range = 0.7f;

                Instantiate(lightExplosion, meuraio2D, Quaternion.identity);
            }

            // Special shots spawn only while firing. The countdown that ends the special mode runs
            // whether or not the beam fires.
            if (laserSpecialOn)
            {
                tLaserSpecial += Time.deltaTime;

                if (tLaserSpecial > timeLaserSpecial)
                {

                    if (laserSpecialLeft)
                    {
                        if (laserSpecial != null)
                        {
                            Instantiate(laserSpecial, new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), Quaternion.identity);
                        }

                        laserSpecialLeft = false;
                    }
                    else
                    {
                        if (laserSpecial != null)
                        {
                            Instantiate(laserSpecial, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
                        }

                        laserSpecialLeft = true;
                    }

                    // Resetting to zero discards any overshoot, so the real interval is a little
                    // longer than timeLaserSpecial.
                    tLaserSpecial = 0;
                }
            }
        }
        else
        {
            meuLineRenderer.enabled = false;
            luzEmisor.enabled = false;
        }

        if (atirar)
        {
            tBullet += Time.deltaTime;

            if (tBullet > timeBullet)
            {
                audioSource.PlayOneShot(audioSource.clip);
                tBullet = 0;
            }
        }

        // Once the elapsed time exceeds timeFireLaserSpecial, the special mode ends and the timer
        // resets for the next activation.
        if (laserSpecialOn)
        {
            tFireLaserSpecial += Time.deltaTime;

            if (tFireLaserSpecial > timeFireLaserSpecial)
            {
                laserSpecialOn = false;
                tFireLaserSpecial = 0;
            }
        }
    }
}
