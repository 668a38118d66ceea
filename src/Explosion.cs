/*
 * Removes the explosion effect object after timeDuration seconds through a delayed Invoke.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    public float timeDuration;

    void Start()
    {
        Invoke("Destruir", timeDuration);
    }

    void Update()
    {
        
    }

    void Destruir()
    {
        Destroy(gameObject);
    }
}
