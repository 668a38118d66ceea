/*
 * Shield that plays a random clip and checks the shared mute setting each frame. It destroys
 * anything entering its trigger unless it is tagged Player, Limite or Up, spawning an explosion
 * first.
 */
using UnityEngine;

public class	PlayerProtect : MonoBehaviour {
	public GameObject	explosion;
	private AudioSource	audioSource;
	public	AudioClip[]	audioClip;

	private void		Start() {
		audioSource = GetComponent<AudioSource>();
		audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
		audioSource.Play();
	}
	private void Update() {
		if (PlayerPrefs.GetInt("Mute_Sound") == 1)
			audioSource.mute = true;
		else
			audioSource.mute = false;
	}
	private void	OnTriggerEnter2D(Collider2D other) {
		if (!other.CompareTag("Player") && !other.CompareTag("Limite") && !other.CompareTag("Up")) {
			if (explosion != null)
				Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(other.gameObject);
		}
	}
}
