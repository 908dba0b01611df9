/*
 * Shared base for the scene tests, with helpers that load a scene built by a delegate, step frames
 * with a chosen delta time, and create tagged objects or components.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts in an empty world, with scenes 0 to 4 registered empty, and reads the logs.</summary>
public abstract class World : IDisposable
{
    protected readonly List<string> Logs = new List<string>();

    protected World()
    {
        Host.Reset();
        for (int i = 0; i <= 4; i++)
            Host.Scene(i, "scene" + i, () => { });
        Application.logMessageReceived += OnLog;
    }

    /// <summary>
    /// Unhooking stops a finished test's list from collecting messages logged by later tests.
    /// </summary>
    public void Dispose() { Application.logMessageReceived -= OnLog; }

    void OnLog(string message, string stackTrace, LogType type) { Logs.Add(message); }

    /// <summary>Makes the scene's objects as a scene load does: Awake after all are made.</summary>
    protected static void Load(Action make)
    {
        Host.Scene(9, "test", make);
        SceneManager.LoadScene(9);
        Host.Frame();
    }

    protected static void Frames(int count, float seconds = 1f / 60)
    {
        for (int i = 0; i < count; i++)
            Host.Frame(seconds);
    }

    protected static int Scene()
    {
        // A frame is stepped first so that a scene load requested just before takes effect before
        // the index is read.
        Host.Frame();
        return SceneManager.GetActiveScene().buildIndex;
    }

    internal static GameObject Go(string name, GameObject parent = null, string tag = "Untagged")
    {
        // The tag defaults to Untagged; the crash test passes other tags.
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    protected static T Add<T>(string name = "go", GameObject parent = null) where T : Component
    {
        return Go(name, parent).AddComponent<T>();
    }
}
