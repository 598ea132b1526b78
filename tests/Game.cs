// Starts the game as the host example does (its scenes, the stand-in's frames and taps) and plays it.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static StringWriter Output;

    /// <summary>A fresh start of the program on a device with no saved data unless prefs is given.</summary>
    public static void Start(string prefs = null)
    {
        PlayerPrefs.path = prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Output = new StringWriter();
        Console.SetOut(Output);
        Engine.Reset();
        Scenes.Start();
    }

    public static void StartRound(string prefs = null)
    {
        Start(prefs);
        Tap("m_btn_start_up");
        Frames(2);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Step(1f / 60);
    }

    public static void Wait(float seconds) => Frames((int)Math.Round(seconds * 60));

    public static void Tap(string name) => Assert.True(Engine.Tap(name), name + " took no tap");

    public static GameObject Find(string name) => GameObject.Find(name);

    public static Bottle UnderHand => Engine.Objects.Select(g => g.GetComponent<Bottle>())
        .Single(b => b && Math.Abs(b.transform.position.x) < 0.01f);

    /// <summary>Plays one turn on the bottle under the hand, the right way unless a button is named:
    /// once the hand is centred, the cap of its type, or the white button for types 2 and 3.</summary>
    public static void Turn(string button = null)
    {
        int type = UnderHand.bottletype;
        button ??= type == 0 ? "cap1" : type == 1 ? "cap2" : "cap3";
        if (button != "cap3")
            Until(() => Math.Abs(ControlHand.GlobalCh.transform.position.x) < 0.1f);
        Tap(button);
        Frames(1);
        Until(() => Math.Abs(ControlHand.GlobalCh.Direction.x) > 0.5f || ControlHand.bGameOver);
    }

    /// <summary>Good turns until the bottle under the hand is of a type 2 or 3 (or, with false, 0 or 1).</summary>
    public static void TurnsUntilPass(bool pass = true)
    {
        for (int turn = 0; turn < 60 && UnderHand.bottletype >= 2 != pass; turn++)
            Turn();
        Assert.Equal(pass, UnderHand.bottletype >= 2);
    }

    public static void Until(Func<bool> done)
    {
        for (int frame = 0; frame < 600 && !done(); frame++)
            Frames(1);
        Assert.True(done());
    }

    public static System.Collections.Generic.List<GameObject> Parts(Component owner) =>
        Engine.Objects.Where(g => g.transform.parent == owner.transform).ToList();

    public static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;
}
