using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example afresh at the menu, with no saved values.</summary>
public abstract class GameTest
{
    protected string screen;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(3);
        screen = Host.Start();
    }

    /// <summary>Types the commands into the example; keeps the last screen.</summary>
    protected string Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            screen = Host.Do(command);
        }
        return screen;
    }

    /// <summary>Starts level n from the menu and closes its briefing, with no spawner running.</summary>
    protected void Play(int level = 1)
    {
        PlayerPrefs.SetInt("Level_Achieved", level);
        Do("Main PlayGame", "Panel_Mission PauseGame");
        GameObject.Find("Spawner").SetActive(false);
    }

    /// <summary>Puts a clone of one of the scene's prefabs at x, y, as a spawner or gun would.</summary>
    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        return Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    }

    protected static GameObject Prefab(string name)
    {
        return Find("Spawner", true).GetComponent<Spawner>().objects.First(o => o.name == name);
    }

    protected static GameObject Find(string name, bool inactive = false)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name && (inactive || o.activeInHierarchy));
    }

    protected static GameObject Bullet => Prefab("Inimigo").GetComponent<EnemyController>().gun[0];
    protected static GameController Game => Find("MainScreen").GetComponent<GameController>();
    protected static GameObject Player => Find("Player");
}
