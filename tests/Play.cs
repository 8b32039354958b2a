/*
 * Helpers the tests use to play scenes. Load resets the Horizontal axis, loads the scene and runs
 * one frame; Press and Wait run frames after setting keys or for a span of time. Log captures
 * console output as a string and restores Console.Out even if the action throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scenes as the program does: load, keys, axis, frames.</summary>
static class Play
{
    public static void Load(string scene)
    {
        Scenes.Register();
        Input.SetAxisRaw("Horizontal", 0f);
        SceneManager.LoadScene(scene);
        Engine.RunFrames(1);
    }

    public static void Press(params KeyCode[] keys)
    {
        Input.Press(keys);
        Engine.RunFrames(1);
    }

    /// <summary>
    /// Rounds to whole frames: at a deltaTime of 0.02, Wait(0.26f) would run 13 frames, and a wait
    /// under half a frame runs none.
    /// </summary>
    public static void Wait(float seconds) => Engine.RunFrames((int)Math.Round(seconds / Time.deltaTime));

    public static GameObject Find(string name) => GameObject.Find(name);

    public static string ActiveScene => SceneManager.GetActiveScene().name;

    public static List<GameObject> Roots(string name) => new List<GameObject>(SceneManager.GetActiveScene().GetRootGameObjects()).FindAll(go => go.name == name);

    public static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
