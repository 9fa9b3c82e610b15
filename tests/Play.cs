using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes of example/ as a player would: input, frames, and what the scene holds.</summary>
static class Play
{
    /// <summary>Loads the scene; setUp, if given, runs before its first frame, as the inspector would.</summary>
    public static void Load(string scene, System.Action setUp = null)
    {
        Engine.Reset();
        Scenes.Register();
        Engine.Load(scene);
        setUp?.Invoke();
        Frame();
    }

    public static void Frame() => Engine.Step(1f / 60f);
    public static void Wait(float seconds) => Engine.Run(seconds);

    public static void Click(float x, float z, int button = 0)
    {
        Input.mousePosition = new Vector3(x, z, 0f);
        Input.PressMouseButton(button);
        Frame();
    }

    public static void Mouse(float x, float z)
    {
        Input.mousePosition = new Vector3(x, z, 0f);
        Frame();
    }

    public static void Key(KeyCode key)
    {
        Input.PressKey(key);
        Frame();
    }

    /// <summary>Walks to the point and waits there.</summary>
    public static void WalkTo(float x, float z)
    {
        var from = Player.transform.position;
        Click(x, z);
        Wait(Vector3.Distance(from, new Vector3(x, from.y, z)) / 6f + 0.5f);
    }

    public static GameObject Player => GameObject.Find("mainchar");
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static int Count(string name) => Engine.Active().Count(o => o.name == name);

    /// <summary>Runs the frames and lists the objects that appear meanwhile, with the time and place of each.</summary>
    public static List<(float time, string name, Vector3 at)> Record(float seconds)
    {
        var seen = new HashSet<GameObject>(Engine.Active());
        var appeared = new List<(float, string, Vector3)>();
        for (int i = 0; i < seconds * 60f; i++)
        {
            Frame();
            foreach (var o in Engine.Active().Where(seen.Add)) appeared.Add((Time.time, o.name, o.transform.position));
        }
        return appeared;
    }

    public static int Spawned(string name, float seconds) => Record(seconds).Count(e => e.name == name);
}
