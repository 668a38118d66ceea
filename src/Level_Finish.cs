/*
 * Runs an end-of-game screen in three steps, each advanced by NextStep. Step 0 keeps copying the
 * typed name and final score into PlayerPrefs and shows the third panel only once a name exists.
 * Step 1 shows the summary panel built from those saved values. Step 2 zeroes the scores and loads
 * the Main scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level_Finish : MonoBehaviour
{

    private AudioSource audioSource;

    public Text nomeSoldado;
    public Text tituloFinal;
    public Text textFinal;
    public GameObject[] PanelSteps;

    private int nextStep;

    private void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        if (PlayerPrefs.GetInt("Mute_Sound") == 1)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = false;
        }

        // PanelSteps needs at least three entries, or these lines throw.
        PanelSteps[0].SetActive(true);
        PanelSteps[1].SetActive(false);
        PanelSteps[2].SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (nextStep == 0)
        {
            if (nomeSoldado.text == string.Empty)
            {
                PanelSteps[2].SetActive(false);
            }
            else
            {
                PanelSteps[2].SetActive(true);
            }

            // Saved on every frame of step 0, so the stored name is whatever the field holds when
            // NextStep is called.
            PlayerPrefs.SetString("Soldier_Name", nomeSoldado.text);
            PlayerPrefs.SetString("Soldier_Score", PlayerPrefs.GetInt("score_Final").ToString());
        }

        if (nextStep == 1)
        {
            PanelSteps[0].SetActive(false);
            PanelSteps[1].SetActive(true);

            tituloFinal.text = "Bom trabalho piloto " + PlayerPrefs.GetString("Soldier_Name") + " até a próxima missão.";

            textFinal.text = PlayerPrefs.GetString("Soldier_Name") +"\nPontuação: " + PlayerPrefs.GetString("Soldier_Score") + " pontos.";
        }

        if (nextStep == 2)
        {
            // Scores are zeroed before leaving. Values of nextStep above 2 match no branch.
            PlayerPrefs.SetInt("score_Temp", 0);
            PlayerPrefs.SetInt("score_Final", 0);

            SceneManager.LoadScene("Main");
        }
    }

    public void NextStep()
    {
        nextStep++;
    }

}
