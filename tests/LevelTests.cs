using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Game
{
    static PlayerScript Find() => Object.FindObjectOfType<PlayerScript>();

    [Fact]
    public void SpikeKillsAndTheLevelStartsAgainAtTheSavePoint()
    {
        Engine.AddScene("Level", () =>
        {
            Box("Ground", 0, -0.5f, 40, 1);
            Player();
            Box("Spike", 3, 0.25f, 1, 0.5f, 0, true).gameObject.AddComponent<Spike>().visibleineditor = new GameObject[0];
            var counter = Add<DeathCounter>("DeathCounter", 0, 0);
            counter.textcount = counter.gameObject.AddComponent<Text>();
            counter.imgskull = counter.gameObject.AddComponent<Image>();
            counter.spdfade = 5;
        });
        SceneManager.LoadScene(0);
        Frames(3);
        PlayerScript ps = Find();
        ps.savepoint = new Vector3(-2, 0.5f);
        ps.RightMove();
        while (!ps.dead)
        {
            Frames(1);
        }
        Frames(1);
        Assert.False(ps.enabled);
        Assert.Same(ps.deathsprite, ps.GetComponent<SpriteRenderer>().sprite);
        Assert.True(ps.GetComponent<Rigidbody2D>().velocity.y > 5);
        Assert.Same(ps.deathclip, ps.aud.clip);
        Frames(50);
        Assert.False(ps);
        Assert.Equal(1, PlayerPrefs.GetInt("DeathCounter"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalDeathCount"));
        Frames(2);
        Assert.Equal(new Vector3(-2, 0.5f), Find().transform.position);
        var counter = Object.FindObjectOfType<DeathCounter>();
        Assert.Equal("1x", counter.textcount.text);
        Frames(200);
        Assert.False(counter.gameObject.activeSelf);
    }

    [Fact]
    public void DeathColliderKills()
    {
        Box("Pit", 0, -0.5f, 10, 1).gameObject.AddComponent<DeathCollider>();
        PlayerScript ps = Player();
        Frames(3);
        Assert.True(ps.dead);
    }

    [Fact]
    public void EveryTenthDeathShowsAnInterstitialButNotWithKeyboard()
    {
        Engine.AddScene("Level", () =>
        {
            Add<AdScript>("Ads", 0, 0);
            Box("Ground", 0, -0.5f, 40, 1);
            Player();
        });
        SceneManager.LoadScene(0);
        Frames(2);
        AdScript ads = AdScript.GM;
        PlayerPrefs.SetInt("DeathCount", 8);
        string log = Log(() =>
        {
            Find().Die();
            Frames(55);
        });
        Assert.DoesNotContain("shown", log);
        log = Log(() =>
        {
            Find().Die();
            Frames(55);
        });
        Assert.Contains("interstitial YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID shown", log);
        Assert.Contains("AD LOADED XXX", log.Substring(log.IndexOf("shown")));
        Assert.Equal(0, PlayerPrefs.GetInt("DeathCount"));
        Assert.Same(ads, Object.FindObjectsOfType<AdScript>().Single());
        PlayerPrefs.SetInt("DeathCount", 9);
        Find().keyboard = true;
        log = Log(() =>
        {
            Find().Die();
            Frames(55);
        });
        Assert.DoesNotContain("shown", log);
        Assert.Equal(0, PlayerPrefs.GetInt("DeathCount"));
    }

    [Fact]
    public void PassingAFlagMakesItTheSavePoint()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        FlagCheckPoint flag = Flag(3, false);
        Frames(2);
        ps.RightMove();
        Frames(40);
        Assert.True(flag.anim.GetBool("Trigger"));
        Assert.Equal(new Vector3(3, 0.5f), ps.savepoint);
        Assert.False(flag.aud.isPlaying);
    }

    [Fact]
    public void WinFlagMarksTheLevelAndMutesTheMusicForTwoSeconds()
    {
        BackGroundMusic music = Music();
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        FlagCheckPoint flag = Flag(3, true);
        Frames(2);
        ps.RightMove();
        Frames(40);
        Assert.True(flag.aud.isPlaying);
        Assert.False(music.aud.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("world1-3"));
        Assert.True(ps.anim.GetBool("win"));
        Assert.NotEqual(new Vector3(3, 0.5f), ps.savepoint);
        Frames(110);
        Assert.True(music.aud.enabled);
    }

    [Fact]
    public void OnTheMountTheFlagsWorkForTheRider()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        FlappyScript flap = Mount(ps, 2);
        FlagCheckPoint flag = Flag(5, false);
        Flag(8, true);
        Frames(2);
        ps.RightMove();
        Frames(15);
        Assert.True(flap.onmount);
        flap.RightMove();
        Frames(60);
        Assert.Equal(new Vector3(5, 0.5f), ps.savepoint);
        Assert.True(flag.anim.GetBool("Trigger"));
        Frames(30);
        Assert.True(ps.gameObject.activeSelf);
        Assert.Null(ps.transform.parent);
        Assert.False(flap.player.activeSelf);
        Assert.True(ps.anim.GetBool("win"));
        Assert.Equal(1, PlayerPrefs.GetInt("world1-3"));
    }

    static void World()
    {
        for (int i = 0; i < 7; i++)
        {
            Engine.AddScene("Scene" + i, () =>
            {
                Music();
                Player();
            });
        }
    }

    [Fact]
    public void NextLevelGoesOnAfreshButLeavesAWorldOnlyWhenAllFiveAreDone()
    {
        World();
        SceneManager.LoadScene(2);
        Frames(2);
        PlayerPrefs.SetInt("DeathCounter", 3);
        PlayerPrefs.SetFloat("spawnx", 4);
        Find().NextLevel();
        Frames(1);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, PlayerPrefs.GetInt("DeathCounter"));
        Assert.Equal(0, PlayerPrefs.GetFloat("spawnx"));
        Frames(1);
        Find().MainMenu();
        Frames(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        SceneManager.LoadScene(5);
        Frames(2);
        BackGroundMusic music = Object.FindObjectOfType<BackGroundMusic>();
        for (int i = 1; i < 5; i++)
        {
            PlayerPrefs.SetInt("world1-" + i, 1);
        }
        Find().NextLevel();
        Frames(1);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(music);
        PlayerPrefs.SetInt("world1-5", 1);
        SceneManager.LoadScene(5);
        Frames(2);
        Find().NextLevel();
        Frames(1);
        Assert.Equal(6, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenuClearsTheRunLoadsALevelAndQuitsOnEscape()
    {
        Engine.AddScene("Menu", () => Add<ResetSpawn>("Menu", 0, 0));
        Engine.AddScene("Level1", () => { });
        PlayerPrefs.SetInt("DeathCounter", 5);
        PlayerPrefs.SetFloat("spawnx", 3);
        PlayerPrefs.SetFloat("spawny", 2);
        PlayerPrefs.SetInt("Room", 2);
        SceneManager.LoadScene(0);
        Frames(2);
        Assert.Equal(0, PlayerPrefs.GetInt("DeathCounter"));
        Assert.Equal(0, PlayerPrefs.GetFloat("spawnx"));
        Assert.Equal(0, PlayerPrefs.GetFloat("spawny"));
        Assert.Equal(0, PlayerPrefs.GetInt("Room"));
        Engine.Press("escape");
        Frames(1);
        Assert.True(Engine.Quitting);
        Object.FindObjectOfType<ResetSpawn>().LoadScene(1);
        Frames(1);
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SettingsShowAndSaveTheVolumesThatSourcesTakeAtStart()
    {
        PlayerPrefs.SetFloat("Volume", 0.4f);
        PlayerPrefs.SetFloat("sfx", 0.7f);
        BackGroundMusic music = Music();
        var settings = Add<SettingScript>("Settings", 0, 0);
        settings.sld = settings.gameObject.AddComponent<Slider>();
        settings.sldsfx = new GameObject("SfxSlider").AddComponent<Slider>();
        settings.aud = music.aud;
        var change = Add<ChangeVolume>("Sources", 0, 0);
        change.aud = change.gameObject.AddComponent<AudioSource>();
        change.sfx = change.gameObject.AddComponent<AudioSource>();
        var player = Add<AudioSource>("Sfx", 0, 0).gameObject.AddComponent<AudioPlayer>();
        player.clips = new[] { new AudioClip(), new AudioClip() };
        Frames(1);
        Assert.Equal(0.4f, settings.sld.value);
        Assert.Equal(0.7f, settings.sldsfx.value);
        Assert.Equal(0.4f, music.aud.volume);
        Assert.Equal(0.4f, change.aud.volume);
        Assert.Equal(0.7f, change.sfx.volume);
        Assert.Equal(0.7f, player.GetComponent<AudioSource>().volume);
        player.PlayThisAud(1);
        Assert.Same(player.clips[1], player.GetComponent<AudioSource>().clip);
        settings.sld.value = 0.2f;
        settings.ChangeVolume();
        settings.sldsfx.value = 0.1f;
        settings.ChangeVolumeSfx();
        Assert.Equal(0.2f, music.aud.volume);
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("sfx"));
    }

    [Fact]
    public void OneMusicLivesAcrossScenesWithTheClipOfItsWorld()
    {
        for (int i = 0; i < 8; i++)
        {
            Engine.AddScene("Scene" + i, () => Music());
        }
        SceneManager.LoadScene(7);
        Frames(2);
        BackGroundMusic music = Object.FindObjectOfType<BackGroundMusic>();
        Assert.Same(music.audclips[1], music.aud.clip);
        Assert.True(music.aud.isPlaying);
        SceneManager.LoadScene(1);
        Frames(2);
        Assert.Same(music, Object.FindObjectsOfType<BackGroundMusic>().Single());
    }

    [Fact]
    public void MapBarMarksTheFlagsAndFollowsThePlayer()
    {
        var prefab = new GameObject("Marker");
        prefab.AddComponent<RectTransform>();
        var bar = Add<ProgressBar>("Map", 0, 0);
        bar.checkpointimageprefab = prefab;
        bar.parent = new GameObject("Bar").AddComponent<RectTransform>();
        bar.playerhead = new GameObject("Head").AddComponent<RectTransform>();
        bar.flagsobjects = new[] { new GameObject("Flag0"), new GameObject("Flag1"), new GameObject("Goal") };
        bar.flagsobjects[1].transform.position = new Vector3(10, 0);
        bar.flagsobjects[2].transform.position = new Vector3(20, 0);
        bar.player = new GameObject("Player").transform;
        bar.player.position = new Vector3(5, 0);
        bar.open = new GameObject("Open");
        bar.close = new GameObject("Close");
        bar.close.SetActive(false);
        Frames(1);
        Assert.True(bar.close.activeSelf);
        Assert.False(bar.open.activeSelf);
        Assert.Equal(new[] { -375f, 0f }, Object.FindObjectsOfType<RectTransform>().Where(m => m.parent == bar.parent).Select(m => m.localPosition.x));
        Assert.Equal(new Vector3(-187.5f, 10.7f), bar.playerhead.localPosition);
        bar.OpenMap();
        Assert.Equal(1, PlayerPrefs.GetInt("Map"));
        bar.CloseMap();
        Assert.Equal(0, PlayerPrefs.GetInt("Map"));
    }

    [Fact]
    public void RoomsShowTheSavedOneAndGoOnToTheNext()
    {
        PlayerPrefs.SetInt("Room", 1);
        PlayerScript ps = Player();
        var change = Add<ChangeRoom>("Rooms", 0, 0);
        change.rooms = new[] { new GameObject("Room0"), new GameObject("Room1"), new GameObject("Room2") };
        change.tr = new GameObject("Start").transform;
        change.tr.position = new Vector3(7, 3);
        change.ps = ps;
        Frames(1);
        Assert.Equal(new[] { false, true, false }, change.rooms.Select(r => r.activeSelf));
        Assert.Equal(new Vector3(7, 3), ps.savepoint);
        Assert.Equal(7, ps.transform.position.x);
        change.Next();
        Assert.Equal(new[] { false, false, true }, change.rooms.Select(r => r.activeSelf));
        Assert.Equal(2, PlayerPrefs.GetInt("Room"));
    }

    [Fact]
    public void PauseStopsThePlayerAndTheMount()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        FlappyScript flap = Mount(ps, 10);
        var pause = Add<PauseMenu>("PauseMenu", 0, 0);
        pause.pausemenu = new GameObject("Panel");
        pause.pausemenu.SetActive(false);
        Frames(2);
        pause.Pause();
        ps.RightMove();
        ps.keyboard = true;
        flap.onmount = true;
        flap.keyboard = true;
        Engine.Press("d");
        Frames(10);
        Assert.True(pause.pausemenu.activeSelf);
        Assert.Equal(0, ps.transform.position.x);
        Assert.Equal(0, flap.h);
        pause.Resume();
        Frames(3);
        Assert.False(pause.pausemenu.activeSelf);
        Assert.False(PauseMenu.GameIsPaused);
        Assert.True(ps.transform.position.x > 0);
        Assert.Equal(1, flap.h);
    }
}
