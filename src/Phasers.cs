using UnityEngine;

/// <summary>
/// Player projectile that flies upward, damages an Enemy and disappears.
/// </summary>
public class Phasers : MonoBehaviour
{

    public GameObject explosion;
    public float dano;
    public int speed;
    public float timeDestroy;
    private AudioSource audioSource;
    public AudioClip[] audioClip;

    // Use this for initialization
    void Start()
    {
        // Removed after timeDestroy seconds if it hits nothing.
        Destroy(this.gameObject, timeDestroy);

        if (PlayerPrefs.GetInt("Mute_Sound") != 1)
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
            audioSource.Play();
        }

    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y + (speed * Time.deltaTime), transform.position.z);
    }

    /// <summary>
    /// Any trigger contact stops the shot and spawns the explosion; only Enemy takes damage.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Enemy"))
        {
            other.GetComponent<Enemy_Health>().AplicarDano(dano);
        }

        if (explosion != null)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
        }

        // Stops the shot in place, its box off, while it waits one second to be destroyed.
        speed = 0;
        GetComponent<Collider2D>().enabled = false;
        Invoke("DestroyObject", 1f);
    }

    void DestroyObject()
    {
        Destroy(this.gameObject);
    }
}
