/*
 * Level-select screen. Each frame it shows the selected level and enables the buttons for every
 * level up to the saved Level_Achieved, with at least one enabled. Once PlayLevel has been
 * pressed, it loads the selected level by build index; LevelSelect only stores the choice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Panel_Levels : MonoBehaviour
{

    public GameObject[] btnsLevels;
    public Text textLevel;

    private int levelSelect;
    private int levelDisponiveis;
    private bool carregarNivel;

    private void Start()
    {
        // Level 1 is the default selection.
        if (levelSelect == 0)
        {
            levelSelect = 1;
        }
    }

    void Update()
    {
        textLevel.text = "Nivel Selecionado: " + levelSelect.ToString();

        if (PlayerPrefs.GetInt("Level_Achieved") < 1)
        {
            levelDisponiveis = 1;
        }
        else
        {
            levelDisponiveis = PlayerPrefs.GetInt("Level_Achieved");
        }

        // For example, Level_Achieved 3 enables btnsLevels[0] to [2]. The array needs at least
        // that many entries, and buttons are never disabled here.
        for (int a = 0; a < levelDisponiveis; a++)
        {
            if (btnsLevels[a] != null)
            {
                btnsLevels[a].GetComponent<Button>().interactable = true;
            }
        }

        if (carregarNivel)
        {
            textLevel.text = "Carregando Nível: " + levelSelect.ToString() + "\nAguarde...";
            // levelSelect is used as a build index, so level N loads the scene at index N.
            SceneManager.LoadScene(levelSelect);
        }

    }

    public void LevelSelect(int level)
    {
        levelSelect = level;
    }

    public void PlayLevel()
    {
        carregarNivel = !carregarNivel;
    }

}
