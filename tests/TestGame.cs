using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

// The game's singletons and the host are process-wide, as in a running game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game started once for all tests, as the example starts it, and the host loop's frames.</summary>
static class TestGame
{
    static string startOutput;

    [ModuleInitializer]
    internal static void WithoutSavedPlayerPrefs()
    {
        File.Delete("PlayerPrefs.json");
    }

    /// <summary>Puts GameMain on a GameObject the first time; gives what its start printed.</summary>
    public static string Start()
    {
        return startOutput ??= Capture(() =>
        {
            new GameObject("GameMain").AddComponent<GameMain>();
            Run(0.1f);
        });
    }

    public static void Run(float seconds, float frame = 0.02f)
    {
        for (double end = Host.time + seconds - 1e-6; Host.time < end;)
        {
            Host.Frame(frame);
        }
    }

    /// <summary>What the action prints, waiting up to five seconds for waitFor, which other threads may print.</summary>
    public static string Capture(Action action, string waitFor = "")
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        // The synchronized writer locks itself while it writes.
        TextWriter synchronizedOutput = TextWriter.Synchronized(output);
        Console.SetOut(synchronizedOutput);
        try
        {
            action();
            SpinWait.SpinUntil(() =>
            {
                lock (synchronizedOutput)
                {
                    return output.ToString().Contains(waitFor);
                }
            }, 5000);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
