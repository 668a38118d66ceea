/*
 * Writes the mission briefing at level start and then pauses the game with the briefing shown. The
 * text uses the GameController on the same object (maxScore and timeGameSec) and the active
 * scene's build index. level_Finish is checked first, then boss. PauseGame flips the controller's
 * pauseGame flag and shows or hides the panel to match, so calling it again resumes play.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_Mission : MonoBehaviour
{

    public GameObject panelMission;
    public Text titulo;
    public Text conteudoMissao;
    public bool boss;
    public bool level_Finish;

    private int maxScoreLevel;
    private TimeSpan timeSpan;

    /// <summary>
    /// This field is private and keeps its initial value, so Start always opens the briefing in the
    /// paused state.
    /// </summary>
    private bool gameStart = true;

    // Use this for initialization
    void Start()
    {
        maxScoreLevel = GetComponent<GameController>().maxScore;
        // For example, 150 seconds appears in the text as 2 minutes and 30 seconds.
        timeSpan = TimeSpan.FromSeconds(GetComponent<GameController>().timeGameSec);

        if (level_Finish)
        {
            titulo.text = "Missão Final";
            conteudoMissao.text = "Parabéns Piloto !!!\nVocê chegou na Missão Final.\n\n Objetivo da Missão:\n\n Atingir a pontuação máxima de " + maxScoreLevel + " pontos, \nmas cuidado está é a mais perigosa de todas as missões, boa sorte piloto.";
        }
        else
        {
            titulo.text = "Missão - " + SceneManager.GetActiveScene().buildIndex.ToString();

            if (boss)
            {
                // Integer division numbers the mother ship: build index 10 gives 2, and index 7
                // gives 1.
                conteudoMissao.text = "Objetivo da Missão:\n\n Destruir a " +(SceneManager.GetActiveScene().buildIndex/5).ToString() + "° Nave Mãe alienigena, atingindo assim a pontuação máxima de " + maxScoreLevel + " pontos.";
            }
            else
            {
                conteudoMissao.text = "Objetivo da Missão:\n\n Atingir a pontuação máxima de " + maxScoreLevel + " pontos, ou sobreviver aos ataques alienigenas por " + timeSpan.Minutes + " minutos e " + timeSpan.Seconds + " segundos.";
            }
        }

        if (gameStart) {
            PauseGame();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PauseGame()
    {
        GetComponent<GameController>().pauseGame = !GetComponent<GameController>().pauseGame;

        if (GetComponent<GameController>().pauseGame)
        {
            panelMission.SetActive(true);
        }
        else
        {
            panelMission.SetActive(false);
        }
    }


}
