using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the game in the console: reads commands from standard input, prints the screen after each,
/// and keeps PlayerPrefs in a file between runs, as Unity does.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
        Directory.CreateDirectory(folder);
        PlayerPrefs.Load(Path.Combine(folder, "PlayerPrefs.txt"));
        Console.Write(Host.Start());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.Write(Host.Do(line));
            }
        }
        PlayerPrefs.Save();
    }
}
