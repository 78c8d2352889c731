using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one scene for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a new device with an empty save folder and loads the example's scene.</summary>
public abstract class GameTest : IDisposable
{
    protected const float FrameTime = 0.02f;

    protected GameTest()
    {
        Host.Clear();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "gear-crusher-tests", Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        Host.Clear();
    }

    protected static WICGameManager Manager { get { return WICGameManager.Instance; } }

    protected static PlayerData Data { get { return WICGameManager.Instance.playerData; } }

    /// <summary>Loads the scene and runs its first frame.</summary>
    protected static void Start()
    {
        Scene.Load();
        Host.Frame(FrameTime);
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Host.Frame(FrameTime);
    }

    protected static GameObject[] Live(string name)
    {
        return Host.Objects.Where(o => o.name.StartsWith(name)).ToArray();
    }

    protected static SettingButton Item(ItemTag tag)
    {
        return Program.Item(tag.ToString());
    }

    /// <summary>Clicks the item's purchase button, as a finger would, then ends the frame.</summary>
    protected static bool Buy(ItemTag tag)
    {
        bool clicked = Host.Click(Program.PurchaseButton(Item(tag)));
        Host.Frame(FrameTime);
        return clicked;
    }

    protected static bool Click(string name)
    {
        bool clicked = Host.Click(Live(name).First().GetComponent<Button>());
        Host.Frame(FrameTime);
        return clicked;
    }
}
