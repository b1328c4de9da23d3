using System;
using System.IO;
using UnityEngine;

// Each test starts from an empty scene, its own PlayerPrefs file and a fixed random seed, then
// runs the first frame of play, as the start does.
public static class TestScene
{
    public static Game Start()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        Game.doTimer = true;
        UnityEngine.Random.InitState(7);
        Game game = Scene.Build();
        Engine.Frame();
        return game;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
