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

    // The player as the level scenes hold it: standing (its feet at y) once the first frames have played.
    protected static PlayerScript Player(float x = 0, float y = 0)
    {
        PlayerPrefs.SetFloat("spawnx", x);
        PlayerPrefs.SetFloat("spawny", y + 0.5f);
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
}
