using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns typed commands into the taps, keys and contacts a player would make, runs frames and prints the screen.
/// </summary>
public class Commands
{
    private readonly Scene _scene;
    private float _frameTime = 1f / 60f;

    public Commands(Scene scene)
    {
        _scene = scene;
    }

    /// <summary>
    /// Runs one command, then half a second of frames, and prints the screen.
    /// </summary>
    public void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "hit":
                Contact(false);
                break;
            case "power":
                Contact(true);
                break;
            case "escape":
                Input.SetKey(KeyCode.Escape, true);
                Run(0.5f);
                Input.SetKey(KeyCode.Escape, false);
                break;
            case "fps":
                _frameTime = 1f / float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            case "wait":
                Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            default:
                Tap(words[0]);
                break;
        }
        Run(0.5f);
        PrintScreen();
    }

    public void Run(float seconds)
    {
        int frames = (int)Math.Round(seconds / _frameTime);
        for (int i = 0; i < frames && !Application.isQuitRequested; i++)
        {
            Engine.Frame(_frameTime);
        }
    }

    /// <summary>
    /// A button can be tapped only while its object is active and its collider enabled.
    /// </summary>
    public void Tap(string command)
    {
        if (!_scene.Taps.ContainsKey(command))
        {
            Console.WriteLine("unknown command: " + command);
        }
        else if (_scene.Buttons[command].activeInHierarchy && _scene.Buttons[command].GetComponent<Collider2D>().enabled)
        {
            _scene.Taps[command]();
        }
        else
        {
            Console.WriteLine("the button " + command + " is not on screen");
        }
    }

    /// <summary>
    /// The player's contact with a live piece's colliding part, or with a live power-up.
    /// </summary>
    public void Contact(bool powerUp)
    {
        foreach (CollisionController part in _scene.Spawner.GetComponentsInChildren<CollisionController>())
        {
            if (part.gameObject.CompareTag("PowerUp") == powerUp && part.GetComponent<Collider2D>().enabled)
            {
                part.gameObject.SendMessage("OnTriggerEnter2D", _scene.PlayerCollider, SendMessageOptions.DontRequireReceiver);
                return;
            }
        }
        Console.WriteLine(powerUp ? "no power-up is on screen" : "no piece is on screen");
    }

    public void PrintScreen()
    {
        float fade = Math.Max(_scene.Fade.mainPanel.alpha, _scene.Fade.secondaryPanel.alpha);
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "-- screen: fade {0:0.00}, time scale {1}{2}",
            fade, Time.timeScale, QualityController.IsLowQualityMode ? ", low quality" : string.Empty));
        foreach (GameObject menu in _scene.Menus)
        {
            if (menu.activeInHierarchy)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "panel {0} (alpha {1:0.00})", menu.name, menu.GetComponent<UIPanel>().alpha));
                foreach (UILabel label in menu.GetComponentsInChildren<UILabel>())
                {
                    Console.WriteLine("  " + label.name + ": " + label.text.Replace("\n", " "));
                }
            }
        }
        foreach (LevelController piece in _scene.Spawner.GetComponentsInChildren<LevelController>())
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "piece {0} at y {1:0.0}", piece.name, piece.transform.localPosition.y));
        }
        Console.WriteLine("score " + ScoreManager.instance.GetLastScore());
    }
}
