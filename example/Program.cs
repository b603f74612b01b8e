// The engine's host part: starts the game as the main menu's Play button does, builds each level scene that
// loads, and runs one frame of 0.02 s for each line of standard input, holding the keys that the line names.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

string[] levels = { "FirstScreen", "SecondScreen", "ThirdScreen" };
PlayerController player = null;
string shown = null;
new GameObject("MainMenu").AddComponent<SceneManagerScript>().LoadFirstScreen();
Engine.RunFrame(0); // the menu's frame, at whose end the scene it loads replaces it
for (int frame = 0; ; )
{
    string scene = SceneManager.loadedScene;
    SceneManager.loadedScene = null;
    if (scene != null)
    {
        Console.WriteLine($"frame {frame}: scene {scene}");
        int level = Array.IndexOf(levels, scene) + 1;
        if (level == 0) return;
        player = Level.Build(level);
    }
    if (Application.quitRequested)
    {
        Console.WriteLine($"frame {frame}: quit");
        return;
    }
    string line = Console.ReadLine();
    if (line == null) return;
    Input.held.Clear();
    foreach (string key in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Input.held.Add(Enum.Parse<KeyCode>(key));
    Engine.RunFrame(0.02f);
    frame++;
    string texts = player.scoreText.text + " " + player.liveText.text;
    if (texts != shown) Console.WriteLine($"frame {frame}: {shown = texts}");
}
