using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine stand-in keeps static state, so each test starts from an emptied scene and empty PlayerPrefs, and reads
/// what the game prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _output = new StringWriter();

    protected Scene Scene;
    protected Commands Commands;

    protected GameTest()
    {
        Engine.Clear();
        PlayerPrefs.UseFile(null);
        Advertisement.nextResult = ShowResult.Finished;
        Console.SetOut(_output);
    }

    protected string Output
    {
        get { return _output.ToString(); }
    }

    /// <summary>
    /// Builds the example's scene and runs the two seconds of launch, as the example does.
    /// </summary>
    protected void Launch()
    {
        Scene = Scene.Build();
        Commands = new Commands(Scene);
        Commands.Run(2f);
    }

    protected void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Execute(line);
        }
    }

    /// <summary>
    /// Launches and plays until the game menu shows.
    /// </summary>
    protected void StartRun()
    {
        Launch();
        Run("play", "wait 2.5");
    }

    /// <summary>
    /// Runs frames at 60 a second.
    /// </summary>
    protected static void Frames(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60); i++)
        {
            Engine.Frame(1f / 60);
        }
    }

    protected bool Shown(GameObject menu)
    {
        return menu.activeInHierarchy;
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Engine.Clear();
    }
}
