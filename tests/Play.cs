using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a full reset and empty PlayerPrefs, loads a scene that the start registers,
/// and plays it with the start's input lines, reading its screen, output and components.
/// </summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Scenes.Register();
    }

    protected static void Load(int scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    protected static void Press(string line) => Assert.Null(Scenes.Input(line));

    protected static string Screen => Scenes.Screen();

    protected static T Find<T>() where T : Component => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static GameController Game => Find<GameController>();

    protected static float TimeLeft => Find<TimingController>().TotalTime;

    protected int Count(string line) => output.ToString().Split('\n').Count(l => l.Trim() == line);

    /// <summary>The colour button that shows, or does not show, the colour whose name is on the screen.</summary>
    protected static string ColorButton(bool right)
    {
        var named = Game.TotalColors[Array.IndexOf(Game.ColorNames, Game.ColorNameText.text)];
        return Game.Buttons.First(b => (b.color == named) == right).gameObject.name;
    }

    protected static void Answer(bool right, int times = 1)
    {
        for (int i = 0; i < times; i++)
            Press(ColorButton(right));
    }
}
