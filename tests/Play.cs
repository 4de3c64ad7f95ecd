using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as a player does; each test is a fresh run with its own saved state.
static class Play
{
    static StringWriter Output = new StringWriter();

    // A fresh run: the statics as at launch, no saved state, what is printed recorded.
    public static void Fresh()
    {
        PlayerPrefs.DeleteAll();
        Gc_LevelController.LevelId = 1;
        UnityEngine.Random.InitState(1);
        Console.SetOut(Output = new StringWriter());
    }

    public static void Start(string scene = "S1_MainMenu")
    {
        Game.Start(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Do(command);
    }

    public static string Printed { get { return Output.ToString(); } }

    public static void NoException()
    {
        Assert.DoesNotContain("Exception", Printed);
    }

    public static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    public static Gc_GuiController Gui()
    {
        return Find("GameController").GetComponent<Gc_GuiController>();
    }

    public static int Enemies()
    {
        return GameObject.FindGameObjectsWithTag("Enemy").Length;
    }

    // Once the Spawner has sent the level's last unit, strikes every enemy on the field.
    public static void Strike(float seconds)
    {
        Assert.True(Until(() => Gui().SpawningComplete, seconds));
        Do("press AirStrike");
    }

    public static int Count(string name)
    {
        int count = 0;
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) if (enemy.name == name) count++;
        return count;
    }

    // Runs frames until the condition holds, at most the given game seconds.
    public static bool Until(Func<bool> condition, float seconds)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (condition()) return true;
            Host.Frame();
        }
        return condition();
    }
}
