// The start: plays Unity's part for the real scripts. It builds the menu and one world of levels as the
// scene files would, presses the on-screen buttons typed on standard input ("BUTTON [VALUE] [FRAMES]"),
// fires the animation events the scripts wait for, and prints a status line after each input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Registers builders for the menu and six levels, loads scene 0, calls Engine.Frame once, then
// reads input lines until they run out or the engine reports quitting. For each line the matching
// script is looked up again among active objects, because the loaded scene decides which ones
// exist, and a button whose script is missing does nothing. The requested frames then run with
// animation events fired after each one, and Status prints the position and the progress kept in
// PlayerPrefs.
const int ground = 8, wall = 9;
Engine.AddScene("Menu", Menu);
for (int i = 1; i <= 6; i++)
{
    // A for loop keeps one variable for all iterations, so each lambda needs this copy; capturing
    // i would give every builder 7.
    int level = i;
    Engine.AddScene("Level" + level, () => Level(level));
}
SceneManager.LoadScene(0);
Engine.Frame();
string line;
while (!Engine.Quitting && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // Only play, music and sfx take a value, which moves the frame count to the third word: "music
    // 0.5 3" gives 0.5 and 3 frames, "left 10" gives 10 frames, and a bare word gives one. Text
    // that does not parse as a number throws.
    bool valued = words[0] == "play" || words[0] == "music" || words[0] == "sfx";
    float value = valued && words.Length > 1 ? float.Parse(words[1]) : 0;
    int frames = words.Length > (valued ? 2 : 1) ? int.Parse(words[valued ? 2 : 1]) : 1;
    // Null when the current scene built none (no player in the menu, no settings in a level); the
    // ?. calls and the settings check then skip the button.
    PlayerScript player = Object.FindObjectOfType<PlayerScript>();
    SettingScript settings = Object.FindObjectOfType<SettingScript>();
    switch (words[0])
    {
        // The value is truncated, so play 2.7 passes 2.
        case "play": Object.FindObjectOfType<ResetSpawn>()?.LoadScene((int)value); break;
        case "left": player?.LeftMove(); break;
        case "right": player?.RightMove(); break;
        case "stop": player?.StopMove(); break;
        case "jump": player?.Jump(); break;
        case "menu": player?.MainMenu(); break;
        case "pause": Object.FindObjectOfType<PauseMenu>()?.Pause(); break;
        case "resume": Object.FindObjectOfType<PauseMenu>()?.Resume(); break;
        case "music":
            if (settings)
            {
                settings.sld.value = value;
                settings.ChangeVolume();
            }
            break;
        case "sfx":
            if (settings)
            {
                settings.sldsfx.value = value;
                settings.ChangeVolumeSfx();
            }
            break;
        // Escape stays pressed through the frames below and is released after them.
        case "quit": Engine.Press("escape"); break;
        default: Console.WriteLine("no button " + words[0]); break;
    }
    // Stops early once quitting, so the remaining frames are dropped.
    for (int i = 0; i < frames && !Engine.Quitting; i++)
    {
        Engine.Frame();
        AnimationEvents();
    }
    Engine.Release("escape");
    Status();
}

// What the win and death animations would call at their end.
static void AnimationEvents()
{
    foreach (EnemyScript enemy in Object.FindObjectsOfType<EnemyScript>().Where(e => e.anim.GetBool("death")))
    {
        enemy.Death();
    }
    PlayerScript player = Object.FindObjectOfType<PlayerScript>();
    if (player && player.anim.GetBool("win"))
    {
        // Clearing win first keeps NextLevel from running again on the next frame.
        player.anim.SetBool("win", false);
        player.NextLevel();
    }
}

static void Status()
{
    PlayerScript player = Object.FindObjectOfType<PlayerScript>();
    string where = player ? $" player ({player.transform.position.x:0.00}, {player.transform.position.y:0.00}) grounded {player.grounded}" : "";
    // Checks world1-1 to world1-5 for a PlayerPrefs value of 1, giving for example "done [world1-1
    // world1-2]".
    string done = string.Join(" ", Enumerable.Range(1, 5).Select(l => "world1-" + l).Where(k => PlayerPrefs.GetInt(k) == 1));
    Console.WriteLine($"scene {SceneManager.GetActiveScene().name}{where} deaths {PlayerPrefs.GetInt("DeathCounter")} done [{done}]{(Engine.Quitting ? " quit" : "")}");
}

static T Add<T>(string name, float x, float y, string tag = "Untagged") where T : Component
{
    var go = new GameObject(name) { tag = tag };
    go.transform.position = new Vector3(x, y);
    return go.AddComponent<T>();
}

static BoxCollider2D Box(string name, float x, float y, float w, float h, int layer, bool trigger)
{
    var box = Add<BoxCollider2D>(name, x, y);
    box.gameObject.layer = layer;
    box.size = new Vector2(w, h);
    box.isTrigger = trigger;
    return box;
}

// Each call adds a new music object with two named clips and returns its source; the menu hands
// that source to the settings.
static AudioSource Music()
{
    var music = Add<BackGroundMusic>("Music", 0, 0);
    music.aud = music.gameObject.AddComponent<AudioSource>();
    music.audclips = new[] { new AudioClip { name = "world3" }, new AudioClip { name = "world2" } };
    return music.aud;
}

static void Menu()
{
    Add<AdScript>("Ads", 0, 0);
    Add<ResetSpawn>("Menu", 0, 0);
    var settings = Add<SettingScript>("Settings", 0, 0);
    settings.sld = settings.gameObject.AddComponent<Slider>();
    settings.sldsfx = new GameObject("SfxSlider").AddComponent<Slider>();
    settings.aud = Music();
}

// Ground spans x -3 to 41 with its top at y 0; trigger walls at x 3.5 and 9.5, on the layer that
// the enemy's walllayer (1 << 9 = 512) selects, flank the enemy at x 6, followed by the checkpoint
// at 12, the spike at 15 and the win flag at 24.
static void Level(int level)
{
    Box("Ground", 19, -0.5f, 44, 1, ground, false);
    Box("WallLeft", 3.5f, 0.5f, 0.2f, 1, wall, true);
    Box("WallRight", 9.5f, 0.5f, 0.2f, 1, wall, true);

    // The player starts at the origin with its 1-by-1 box half in the ground; the first downward
    // move pushes it to y 0.5, which puts the ground check, 0.5 below, at y 0, where its 0.1
    // circle meets the ground layer (mask 256).
    var player = new GameObject("Player") { tag = "Player" };
    player.AddComponent<Rigidbody2D>();
    player.AddComponent<BoxCollider2D>();
    player.AddComponent<SpriteRenderer>();
    var ps = player.AddComponent<PlayerScript>();
    ps.anim = player.AddComponent<Animator>();
    ps.aud = player.AddComponent<AudioSource>();
    ps.audjump = player.AddComponent<AudioSource>();
    ps.walkingclip = new[] { new AudioClip { name = "step" } };
    ps.deathclip = new AudioClip { name = "death" };
    ps.jumpclip = new AudioClip { name = "jump" };
    ps.deathsprite = new Sprite { name = "dead" };
    ps.spd = 5;
    ps.jumppower = 300;
    ps.extrajump = true;
    ps.groundcheckradius = 0.1f;
    ps.groundlayermask = 1 << ground;
    ps.checktransform = new GameObject("GroundCheck").transform;
    ps.checktransform.SetParent(player.transform, false);
    ps.checktransform.localPosition = new Vector3(0, -0.5f);

    var enemy = Add<EnemyScript>("Enemy", 6, 0.5f);
    enemy.anim = enemy.gameObject.AddComponent<Animator>();
    enemy.gameObject.AddComponent<Rigidbody2D>();
    enemy.gameObject.AddComponent<BoxCollider2D>();
    enemy.speed = 1;
    enemy.raycastlength = 0.6f;
    enemy.walllayer = 1 << wall;
    enemy.leftrotation = Vector3.up * 180;
    enemy.bottomofhead = new GameObject("Head").transform;
    enemy.bottomofhead.SetParent(enemy.transform, false);
    enemy.bottomofhead.localPosition = new Vector3(0, 0.3f);

    var spike = Box("Spike", 15, 0.25f, 1, 0.5f, 0, true).gameObject.AddComponent<Spike>();
    spike.visibleineditor = new GameObject[0];

    for (int i = 0; i < 2; i++)
    {
        // i = 0 makes the checkpoint at x 12 and i = 1 makes the win flag at x 24, the only one
        // with winpoint set.
        var flag = Box(i == 0 ? "Checkpoint" : "WinFlag", i == 0 ? 12 : 24, 1, 0.5f, 2, 0, true).gameObject.AddComponent<FlagCheckPoint>();
        flag.anim = flag.gameObject.AddComponent<Animator>();
        flag.aud = flag.gameObject.AddComponent<AudioSource>();
        flag.savepoint = flag.transform;
        flag.winpoint = i == 1;
        flag.worldnum = 1;
        flag.levelnum = level;
    }

    var cam = Add<CameraScript>("Camera", 0, 0);
    cam.player = player.transform;
    cam.xmax = 40;
    cam.ymax = 10;

    var counter = Add<DeathCounter>("DeathCounter", 0, 0);
    counter.textcount = counter.gameObject.AddComponent<Text>();
    counter.imgskull = counter.gameObject.AddComponent<Image>();
    counter.spdfade = 5;

    Music();
    var pause = Add<PauseMenu>("PauseMenu", 0, 0);
    pause.pausemenu = new GameObject("PausePanel");
    pause.pausemenu.SetActive(false);
}
