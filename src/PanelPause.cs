/*
 * Plays a randomly chosen background track for a level, applies the saved mute flag and volume,
 * and titles the pause panel with the scene's build index. PauseGame flips pauseGame on the
 * GameController of this same GameObject and shows or hides the pause panel to match. The other
 * handlers reload the level, return to Main, or toggle and save the mute setting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelPause : MonoBehaviour
{

    private AudioSource backSound;
    public AudioClip[] backSoundClip;
    private bool muteSound;
    public GameObject panelPauseObject;
    public Text titulo;

    void Start()
    {
        backSound = GetComponent<AudioSource>();
        backSound.clip = backSoundClip[Random.Range(0, backSoundClip.Length)];
        backSound.Play();

        if (PlayerPrefs.GetInt("Mute_Sound") == 1)
        {
            muteSound = true;
        }
        else
        {
            muteSound = false;
        }

        // The volume is read once at start, so later changes to VolumeSomBackground are not picked
        // up in this scene.
        backSound.volume = PlayerPrefs.GetFloat("VolumeSomBackground");

        // For example, build index 4 shows "Nível - 4".
        titulo.text = "Nível - " + SceneManager.GetActiveScene().buildIndex.ToString();
    }

    void Update()
    {

        // Mute is reapplied every frame, so SoundGame takes effect at once.
        backSound.mute = muteSound;

    }

    public void PauseGame()
    {
        // Panel_Mission.PauseGame flips the same pauseGame field in the same way.
        GetComponent<GameController>().pauseGame = !GetComponent<GameController>().pauseGame;

        if (GetComponent<GameController>().pauseGame)
        {
            panelPauseObject.SetActive(true);
        }
        else
        {
            panelPauseObject.SetActive(false);
        }
    }

    public void ResetLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void MainLevel()
    {
        SceneManager.LoadScene("Main");
    }

    public void SoundGame()
    {
        muteSound = !muteSound;

        if (muteSound)
        {
            PlayerPrefs.SetInt("Mute_Sound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Mute_Sound", 0);
        }
    }

}
