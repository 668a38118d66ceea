/*
 * Drives the main menu. Start writes first-run defaults to PlayerPrefs, and Update swaps the
 * background material at random every five seconds and keeps the music's mute and volume in step
 * with the player's choices. Button handlers only change fields, and Update applies them each
 * frame: it clamps the volume and saves it, and when clearSettings is set it wipes all preferences
 * and reloads scene 0. PlayGame starts at the saved Level_Achieved, or at level 1 when none is
 * saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Main : MonoBehaviour
{

    /// <summary>
    /// Index 0 is never picked, because Random.Range(int,int) excludes the maximum. With 4
    /// materials the pick is 1 to 3, so at least two entries are needed.
    /// </summary>
    public Material[] backMaterials;

    private float tBack;
    private float timeBack = 5;
    private AudioSource backSound;

    private bool muteSound;

    public Text textLevelAchieved;
    public Text textBtnSom;
    public Text textVolumeSomBack;

    private float volumeSomBackground;

    private bool clearSettings;

    public int maxLife;


    private void Start()
    {
        // Sets normal time speed on entering the menu. A time scale of 0 would make Time.deltaTime
        // zero and freeze the background timer.
        Time.timeScale = 1;

        // Defaults are written only while Game_Satrted is not 1, that is, on first launch or after
        // ClearSettings deletes every key.
        if (PlayerPrefs.GetInt("Game_Satrted") != 1)
        {
            PlayerPrefs.SetInt("Max_Life_Start_Game", maxLife);
            PlayerPrefs.SetInt("Max_Life", maxLife);
            PlayerPrefs.SetFloat("VolumeSomBackground", 0.3f);
            PlayerPrefs.SetInt("Game_Satrted", 1);
        }

        GameObject.Find("Background").GetComponent<MeshRenderer>().material = backMaterials[Random.Range(1, backMaterials.Length)];

        backSound = GameObject.Find("Main Camera").GetComponent<AudioSource>();

        if (PlayerPrefs.GetInt("Mute_Sound") == 1)
        {
            muteSound = true;
            textBtnSom.text = "Ativar \nSom";
            textBtnSom.color = Color.green;
        }
        else
        {
            muteSound = false;
            textBtnSom.text = "Desativar \nSom";
            textBtnSom.color = Color.red;

        }

        volumeSomBackground = PlayerPrefs.GetFloat("VolumeSomBackground");

    }


    void Update()
    {
        tBack += Time.deltaTime;

        if (tBack > timeBack)
        {
            GameObject.Find("Background").GetComponent<MeshRenderer>().material = backMaterials[Random.Range(1, backMaterials.Length)];
            tBack = 0;
        }

        backSound.mute = muteSound;

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }

        // At or below 0.1 the working value snaps to 0.1 but 0.01 is saved.
        if (volumeSomBackground <= 0.1f)
        {
            volumeSomBackground = 0.1f;
            // Because 0.01 is the value saved, the music plays at 0.01 while the label reads Mín.
            PlayerPrefs.SetFloat("VolumeSomBackground", 0.01f);
            textVolumeSomBack.text = "Mín.";
        }

        if (volumeSomBackground >= 1)
        {
            volumeSomBackground = 1;
            PlayerPrefs.SetFloat("VolumeSomBackground", 1);
            textVolumeSomBack.text = "Máx.";
        }

        // Between the ends the label and the saved volume follow the value.
        if (volumeSomBackground > 0.1f && volumeSomBackground < 1)
        {
            // This label is overwritten two lines below by the one-decimal format. For example, a
            // float sum like 0.6000001 is shown as 0.6, using the current culture's decimal
            // separator.
            textVolumeSomBack.text = volumeSomBackground.ToString();
            PlayerPrefs.SetFloat("VolumeSomBackground", volumeSomBackground);
            textVolumeSomBack.text = string.Format("{0:0.0}", PlayerPrefs.GetFloat("VolumeSomBackground"));
        }

        // The volume is read back from PlayerPrefs, so the saved value is what plays, including
        // 0.01 at the low end.
        backSound.volume = PlayerPrefs.GetFloat("VolumeSomBackground");

        if (clearSettings)
        {
            PlayerPrefs.DeleteAll();
            // Every PlayerPrefs key, including the first-run flag, is gone before build index 0
            // loads.
            SceneManager.LoadScene(0);
        }
    }

    public void PlayGame()
    {

        // A missing key reads as 0 and goes to Level_1. Otherwise the number picks the scene name,
        // so 3 loads Level_3.
        if (PlayerPrefs.GetInt("Level_Achieved") > 0)
        {
            textLevelAchieved.text = PlayerPrefs.GetInt("Level_Achieved").ToString();
            SceneManager.LoadScene("Level_" + PlayerPrefs.GetInt("Level_Achieved").ToString());
        }
        else
        {
            textLevelAchieved.text = "1";
            SceneManager.LoadScene("Level_1");
        }

    }

    public void SoundGame()
    {
        // The result is saved to Mute_Sound, which the other scripts read when they set up or play
        // audio.
        muteSound = !muteSound;

        if (muteSound)
        {
            PlayerPrefs.SetInt("Mute_Sound", 1);
            textBtnSom.text = "Ativar \nSom";
            textBtnSom.color = Color.green;
        }
        else
        {
            PlayerPrefs.SetInt("Mute_Sound", 0);
            textBtnSom.text = "Desativar \nSom";
            textBtnSom.color = Color.red;
        }
    }

    public void VolumeSomBack(float volume)
    {
        // No clamp happens here. Update clamps on the next frame, so 0.95 + 0.1 becomes 1 and the
        // label shows Máx.
        volumeSomBackground += volume;
    }

    public void ClearSettings()
    {
        clearSettings = true;
    }
}
