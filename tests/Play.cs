using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The level and the frame loop are static: one test at a time, each from an emptied level.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static Level Start()
    {
        Engine.Reset();
        return new Level();
    }

    // Holds the keys for that many seconds of frames, then lets go.
    public static void Run(float seconds, params KeyCode[] keys)
    {
        Input.held.UnionWith(keys);
        for (int frame = 0; frame < Math.Round(seconds / Engine.Step); frame++)
            Engine.Frame();
        Input.held.Clear();
    }

    public static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");

    public static string Shows(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<Text>().text;
}
