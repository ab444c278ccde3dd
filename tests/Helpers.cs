using System;
using System.IO;
using JalveTor;
using UnityEngine;
using Xunit;

// Logs go to the console and the scene and Screen are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Helpers
{
    /// <summary>What the stand-in's Debug wrote while action ran.</summary>
    public static string Logged(Action action)
    {
        var old = Console.Out;
        var writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, expected.Detail() + " expected, got " + actual.Detail());
    }
}
