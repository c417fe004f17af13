using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: names the saved-settings file, builds the scene, runs frames at 60 a second and reads one
/// command a line until the game quits or input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.UseFile("player.prefs.json");
        Engine.SceneBuilder = name => Scene.Build();
        var commands = new Commands(Scene.Build());
        commands.Run(2f);
        commands.PrintScreen();
        string line;
        while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
        {
            commands.Execute(line);
        }
    }
}
