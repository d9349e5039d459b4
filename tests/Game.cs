using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the parts of a scene that the tests share, as the scene files would hold them.
public abstract class Game
{
    public const int GroundLayer = 8;

    protected Game()
    {
        Engine.Reset();
    }

    protected static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Frame();
        }
    }

    protected static string Log(Action play)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            play();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    protected static T Add<T>(string name, float x, float y, string tag = "Untagged") where T : Component
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y);
        return go.AddComponent<T>();
    }

    protected static BoxCollider2D Box(string name, float x, float y, float w, float h, int layer = GroundLayer, bool trigger = false)
    {
        var box = Add<BoxCollider2D>(name, x, y);
        box.gameObject.layer = layer;
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    // The player as the level scenes hold it; it starts at the spawn point (0, 0 unless saved) and lands on
    // the ground there, its feet at y = 0.
    protected static PlayerScript Player()
    {
        var go = new GameObject("Player") { tag = "Player" };
        go.AddComponent<Rigidbody2D>();
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<SpriteRenderer>();
        var ps = go.AddComponent<PlayerScript>();
        ps.anim = go.AddComponent<Animator>();
        ps.aud = go.AddComponent<AudioSource>();
        ps.audjump = go.AddComponent<AudioSource>();
        ps.walkingclip = new[] { new AudioClip { name = "step" } };
        ps.deathclip = new AudioClip { name = "death" };
        ps.jumpclip = new AudioClip { name = "jump" };
        ps.deathsprite = new Sprite { name = "dead" };
        ps.spd = 5;
        ps.jumppower = 400;
        ps.icefriction = 0.1f;
        ps.groundcheckradius = 0.1f;
        ps.groundlayermask = 1 << GroundLayer;
        ps.checktransform = new GameObject("GroundCheck").transform;
        ps.checktransform.SetParent(go.transform);
        ps.checktransform.localPosition = new Vector3(0, -0.5f);
        return ps;
    }

    // The flappy mount at x on the ground, with its area and the player's figure that rides it.
    protected static FlappyScript Mount(PlayerScript ps, float x)
    {
        var flap = Add<FlappyScript>("Flap", x, 0.5f, "Flap");
        flap.gameObject.AddComponent<Rigidbody2D>();
        flap.gameObject.AddComponent<Animator>();
        flap.coll = flap.gameObject.AddComponent<CircleCollider2D>();
        flap.aud = flap.gameObject.AddComponent<AudioSource>();
        flap.spd = 4;
        flap.jumppower = 300;
        flap.playertransform = ps.transform;
        flap.playercontrols = new GameObject("PlayerControls");
        flap.flapcontrols = new GameObject("FlapControls");
        flap.triggerscript = Box("MountArea", x, 1, 2, 2, 0, true).gameObject.AddComponent<TriggerArea>();
        var rider = Add<PlayerReplacement>("Rider", x, 0.5f, "PlayerReplacement");
        rider.ps = ps;
        rider.gameObject.AddComponent<BoxCollider2D>();
        rider.transform.SetParent(flap.transform);
        rider.gameObject.SetActive(false);
        flap.player = rider.gameObject;
        return flap;
    }

    protected static FlagCheckPoint Flag(float x, bool win)
    {
        var flag = Box(win ? "WinFlag" : "Flag", x, 1, 0.5f, 2, 0, true).gameObject.AddComponent<FlagCheckPoint>();
        flag.anim = flag.gameObject.AddComponent<Animator>();
        flag.aud = flag.gameObject.AddComponent<AudioSource>();
        flag.savepoint = new GameObject("SavePoint").transform;
        flag.savepoint.position = new Vector3(x, 0.5f);
        flag.winpoint = win;
        flag.worldnum = 1;
        flag.levelnum = 3;
        return flag;
    }

    protected static BackGroundMusic Music()
    {
        var music = Add<BackGroundMusic>("Music", 0, 0);
        music.aud = music.gameObject.AddComponent<AudioSource>();
        music.audclips = new[] { new AudioClip { name = "world3" }, new AudioClip { name = "world2" } };
        return music;
    }
}
