using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (saved values, instances, time scale): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game in the example's host with fresh saved values, and fails a test in which the
/// game threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();
    protected Host Host;

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetOut(Output);
    }

    protected void Menu() { Host = new Host(); }

    /// <summary>The demo start: the menu, the loading screen, then GamePlay with its Starts run.</summary>
    protected void Game()
    {
        Menu();
        Run("click MainMenu.playDemo", "wait 1.1");
    }

    /// <summary>Flies to the item, picks it up, carries it to the nest and drops it there.</summary>
    protected void Deliver(string item)
    {
        Run("fly", "enter " + item, "key P", "wait 1.1", "exit " + item, "enter Nest", "key F");
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static GameObject Find(string name) { return Engine.Find(name); }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("Exception", Output.ToString());
    }
}
