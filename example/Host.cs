using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: registers the scenes in build order, runs the frames, passes typed commands on as
/// button presses and prints the screen.
/// </summary>
public static class Host
{
    /// <summary>Starts the game at the menu, with the saved values as they are.</summary>
    public static string Start()
    {
        Engine.Reset();
        Engine.AddScene("Main", Scenes.Menu);
        for (var level = 1; level <= 6; level++)
        {
            var index = level;
            Engine.AddScene("Level_" + level, () => Scenes.Level(index));
        }
        Engine.AddScene("Level_7", Scenes.Finish);

        // The layer collision matrix keeps shots off their shooter.
        Physics2D.IgnoreLayerCollision(Scenes.PlayerLayer, Scenes.PlayerShotLayer);
        Physics2D.IgnoreLayerCollision(Scenes.EnemyLayer, Scenes.EnemyShotLayer);

        Engine.Load(0);
        return Run(1);
    }

    /// <summary>
    /// Carries out one command: "Component Method [arg]" presses a button, "type object text"
    /// types, "key KeyCode" holds a key for the next frame, "wait seconds" runs that much time.
    /// </summary>
    public static string Do(string line)
    {
        var part = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (part[0])
            {
                case "wait":
                    return Run((int)Math.Round(float.Parse(part[1], CultureInfo.InvariantCulture) / Engine.step));
                case "key":
                    Engine.heldKey = Enum.Parse<KeyCode>(part[1]);
                    break;
                case "type":
                    GameObject.Find(part[1]).GetComponent<Text>().text = part.Length > 2 ? part[2] : "";
                    break;
                default:
                    var type = typeof(GameController).Assembly.GetType(part[0]);
                    var method = type.GetMethod(part[1]);
                    var args = method.GetParameters().Select(p => Convert.ChangeType(part[2], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
                    method.Invoke(UnityEngine.Object.FindObjectOfType(type), args);
                    break;
            }
        }
        catch (Exception e)
        {
            return "? " + line + ": " + (e.InnerException ?? e).Message + "\n";
        }
        return Run(1);
    }

    /// <summary>Runs frames, and more while a frame ends with a scene load, so its objects have started.</summary>
    static string Run(int frames)
    {
        for (var i = 0; i < frames && !Engine.quit; i++)
        {
            Engine.Frame();
            while (Engine.loaded)
            {
                Engine.Frame();
            }
        }
        return Screen();
    }

    /// <summary>The scene's name, then each active text, button and sprite.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        foreach (var obj in Engine.objects.Where(o => o.activeInHierarchy))
        {
            var text = obj.GetComponent<Text>();
            var button = obj.GetComponent<Button>();
            var p = obj.transform.position;
            if (text)
            {
                screen.AppendLine(obj.name + ": " + text.text.Replace("\n", " "));
            }
            if (button)
            {
                screen.AppendLine(obj.name + (button.interactable ? " on" : " off"));
            }
            if (obj.GetComponent<SpriteRenderer>())
            {
                screen.AppendLine(FormattableString.Invariant($"{obj.name} {p.x:0.00} {p.y:0.00} {obj.transform.localScale.x:0.00}"));
            }
        }
        return screen.ToString();
    }
}
