/*
 * Drifts decorative background objects downward at a random 1 to 9 units per second. Each gets a
 * random uniform scale from 0.1 to 1 and a slow per-frame spin, and is destroyed after
 * timeDestroy.
 */
using UnityEngine;

public class ItemsBackground : MonoBehaviour
{
    private float size;
    private int speed;
    private float rotation;
    private float z;
    public float timeDestroy;

    void Start()
    {
        Destroy(gameObject, timeDestroy);
        size = Random.Range(0.1f, 1f);
        speed = Random.Range(1, 10);
        rotation = Random.Range(-2f, 2f);
        transform.localScale = new Vector3(size, size, size);
    }

    void Update()
    {
        z += rotation;
        transform.position = new Vector3(transform.position.x, transform.position.y - speed * Time.deltaTime, transform.position.z);
        transform.localRotation = Quaternion.Euler(transform.rotation.x, transform.rotation.y, z);
    }
}
