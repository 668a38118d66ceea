/*
 * Fires a boss gun in bursts: timers alternate between a firing phase and an idle phase whose
 * lengths are drawn between the inspector min and max values. During firing, a randomly chosen
 * bullet prefab is spawned here every half second.
 */
using UnityEngine;

public class Enemy_Boss_Gun : MonoBehaviour
{
    public GameObject[] gun;

    private int gunID;
    private bool fire;
    private float timeFire;
    private float tFire;
    private float timeIdle;
    private float tIdle;
    private float timeBullet = 0.5f;
    private float tBullet;

    public float timeFireMin;
    public float timeFireMax;
    public float timeIdleMin;
    public float timeIdleMax;

    void Start()
    {
        gunID = Random.Range(0, gun.Length);

        timeFire = Random.Range(timeFireMin, timeFireMax);
        timeIdle = Random.Range(timeIdleMin, timeIdleMax);
    }

    void Update()
    {
        if (fire == true)
        {
            tFire += Time.deltaTime;
            if (tFire >= timeFire)
            {
                tFire = 0.0f;
                fire = !fire;
            }
        }
        else
        {
            tIdle += Time.deltaTime;
            if (tIdle >= timeIdle)
            {
                tIdle = 0.0f;
                fire = !fire;
            }
        }

        if (fire == true)
        {
            if (gun[gunID] != null)
            {
                // tBullet is kept between bursts, so a burst's first shot can come before half a
                // second has passed.
                tBullet += Time.deltaTime;
                if (tBullet > timeBullet)
                {
                    Instantiate(gun[gunID], transform.position, Quaternion.identity);
                    tBullet = 0.0f;
                }
            }
        }
        else
        {
            // These are re-rolled on every idle frame, so the next burst uses the values from the
            // last idle frame.
            gunID = Random.Range(0, gun.Length);

            timeFire = Random.Range(timeFireMin, timeFireMax);
            timeIdle = Random.Range(timeIdleMin, timeIdleMax);
        }
    }
}
