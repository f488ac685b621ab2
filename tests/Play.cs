using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state, as in one Unity process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scene and commands as a person would.</summary>
static class Play
{
    /// <summary>The example's start, with the scripts' statics as a new process has them.</summary>
    public static void Start()
    {
        Observer.ResetHandlers();
        GlobalVariables.paused = true;
        Scene.Start();
    }

    /// <summary>To the play screen: two clicks.</summary>
    public static void Begin()
    {
        Start();
        Run("wait 0.1", "click", "click");
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Commands.Run(line);
    }

    public static GameObject Player { get { return Scene.globals.mPlayer; } }

    public static List<NPC> Crowd()
    {
        return Engine.SceneObjects.Where(o => o.activeSelf).Select(o => o.GetComponent<NPC>()).Where(n => n != null).ToList();
    }

    public static NPC Placed(string name)
    {
        return Engine.SceneObjects.First(o => o.name == name).GetComponent<NPC>();
    }

    /// <summary>Spawns a spectator through the game's pool, as the spawner does.</summary>
    public static NPC Spawn(NPC.NPCState state, float x, float y)
    {
        return Pool.SpawnNewNPC(state, new Vector3(x, y, 0));
    }

    /// <summary>What the run printed: sound lines among them.</summary>
    public static string Printed(Action run)
    {
        var was = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { run(); } finally { Console.SetOut(was); }
        return text.ToString();
    }
}
