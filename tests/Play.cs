/*
 * Lets the tests act on a scene as a user would and read its state back. Open loads a scene
 * through Program and then runs commands. Do trims each ';'-separated command and requires
 * Program.Run to return an empty string, so any reply fails the test at that command. The
 * remaining helpers look objects up by name with GameObject.Find, then read or set positions,
 * components, alpha, animator flags and private fields.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a user does, with its commands separated by ';'.
/// </summary>
internal static class Play
{
    internal static void Open(int scene, string commands = "")
    {
        Program.Open(scene);
        Do(commands);
    }

    internal static void Do(string commands)
    {
        // An empty string, including Open's default, still splits into one empty command, which
        // Program.Run must also answer with an empty string.
        foreach (string line in commands.Split(';'))
        {
            Assert.Equal("", Program.Run(line.Trim()));
        }
    }

    /// <summary>
    /// What the commands write to the console.
    /// </summary>
    internal static string Log(string commands)
    {
        // Output is captured only while the commands run. The finally puts the previous writer
        // back even when an assertion inside Do throws, so later output is not swallowed.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    internal static T Get<T>(string name)
    {
        // An unknown name makes Find return null, and calling GetComponent on it then throws a
        // NullReferenceException.
        return GameObject.Find(name).GetComponent<T>();
    }

    internal static PlayerController Player
    {
        get { return Get<PlayerController>("Player"); }
    }

    internal static Vector3 Pos(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    internal static void Near(Vector3 expected, Vector3 actual)
    {
        // Only x and y are compared, each within 0.001; z is ignored.
        Assert.Equal(expected.x, actual.x, 0.001);
        Assert.Equal(expected.y, actual.y, 0.001);
    }

    internal static void MoveTo(string name, float x, float y)
    {
        // The two-argument Vector3 sets z to 0.
        GameObject.Find(name).transform.position = new Vector3(x, y);
    }

    internal static float Alpha(string name)
    {
        return Get<SpriteRenderer>(name).color.a;
    }

    internal static bool Param(string name)
    {
        // A parameter the animator does not have reads as false, the same as one set to false.
        return Get<Animator>("Player").parameters.TryGetValue(name, out bool value) && value;
    }

    internal static void SetField(object target, string name, object value)
    {
        // Only non-public instance fields are found. A public or misspelled name makes GetField
        // return null, and SetValue then throws.
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
