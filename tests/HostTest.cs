using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with empty PlayerPrefs and the same random numbers, and drives the host with its
/// commands, as a player would; the log (standard error) is kept for the test to read.
/// </summary>
public abstract class HostTest
{
    protected readonly StringWriter log = new StringWriter();

    protected HostTest()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        AudioListener.volume = 1f;
        GlobalGameGUI.score = 0;
        LocalDataController.HasExpToAdd = false;
        Console.SetError(log);
        UnityEngine.Random.random = new System.Random(1);
    }

    protected static string Run(params string[] commands)
    {
        StringBuilder output = new StringBuilder();
        foreach (string command in commands) output.Append(Program.Run(command));
        return output.ToString();
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    /// <summary>The active objects of that name in the loaded scene.</summary>
    protected static List<GameObject> All(string name)
    {
        return new List<GameObject>(Engine.Objects()).FindAll(go => go.name == name && go.activeInHierarchy);
    }

    /// <summary>The first active script of a kind in the loaded scene.</summary>
    protected static T Script<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }
}
