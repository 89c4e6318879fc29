using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a new example scene and reads what it prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(_output);
        NewScene();
    }

    protected static void NewScene()
    {
        // The listener's retained flag is static: the process's earlier scenes must not count.
        typeof(TwitterSNSListener).GetField("_instanceFound", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        ExampleScene.Build();
    }

    /// <summary>
    /// Runs the example's commands; returns all printed since the last call.
    /// </summary>
    protected string Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            ExampleScene.Run(command);
        }
        var printed = _output.ToString();
        _output.GetStringBuilder().Clear();
        return printed;
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static int Count(string printed, string line)
    {
        return printed.Split('\n').Count(l => l.Trim() == line);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
    }
}
