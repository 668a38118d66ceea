/*
 * Plays one randomly chosen clip from audioClip when the object starts, unless the saved
 * Mute_Sound flag is 1; no other sound is started after that.
 */
using UnityEngine;

public class VFX_Sound : MonoBehaviour
{

    private AudioSource audioSource;

    public AudioClip[] audioClip;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Mute_Sound") != 1)
        {
            audioSource = GetComponent<AudioSource>();
            audioSource.clip = audioClip[Random.Range(0, audioClip.Length)];
            audioSource.Play();
        }
    }
}
