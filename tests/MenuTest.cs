using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh install: the start's own scene, pressed as a player presses it.
/// </summary>
public abstract class MenuTest
{
    readonly StringWriter output = new StringWriter();

    protected MenuTest()
    {
        PlayerPrefs.DeleteAll();
        System.Console.SetOut(output);
        MenuScene.Build();
    }

    /// <summary>
    /// Presses the buttons in turn; returns what was printed meanwhile, then the view after.
    /// </summary>
    protected string Press(params string[] names)
    {
        output.GetStringBuilder().Clear();
        foreach (string name in names)
            MenuScene.Press(name);
        return output + MenuScene.Describe();
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
