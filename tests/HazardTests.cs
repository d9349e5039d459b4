using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class HazardTests : Game
{
    const int WallLayer = 9;

    static void Until(Func<bool> done, int most = 3000)
    {
        for (int i = 0; i < most && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    static Transform Child(Component parent, float x, float y)
    {
        var t = new GameObject("Child").transform;
        t.SetParent(parent.transform, false);
        t.localPosition = new Vector3(x, y);
        return t;
    }

    static EnemyScript Enemy(float x, float y)
    {
        var enemy = Add<EnemyScript>("Enemy", x, y);
        enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<Rigidbody2D>();
        enemy.gameObject.AddComponent<BoxCollider2D>();
        enemy.walllayer = 1 << WallLayer;
        enemy.raycastlength = 0.6f;
        enemy.leftrotation = new Vector3(0, 180, 0);
        enemy.bottomofhead = Child(enemy, 0, 0.3f);
        return enemy;
    }

    // A cannonball as its prefab holds it: no gravity, a circle collider, the top of its head marked.
    static CannonBall Ball(string name, float x, float y)
    {
        var ball = Add<CannonBall>(name, x, y);
        ball.rb = ball.gameObject.AddComponent<Rigidbody2D>();
        ball.rb.gravityScale = 0;
        ball.coll = ball.gameObject.AddComponent<CircleCollider2D>();
        ball.coll.radius = 0.25f;
        ball.bottomofhead = Child(ball, 0, 0.1f);
        ball.maxtimer = 10;
        return ball;
    }

    static CannonBall[] Live() => Object.FindObjectsOfType<CannonBall>().OrderBy(b => b.timer).ToArray();

    // The ball that an animation event has just fired.
    static CannonBall Shot(Action fire)
    {
        fire();
        Frames(1);
        return Live()[0];
    }

    [Fact]
    public void WalkerTurnsAtAWallAndFlyerAtItsBounds()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        Box("Wall", 3, 1, 1, 2, WallLayer);
        EnemyScript walker = Enemy(0, 0.5f);
        walker.speed = 2;
        EnemyScript flyer = Enemy(-10, 5);
        flyer.fly = true;
        flyer.speed = 2;
        flyer.GetComponent<Rigidbody2D>().gravityScale = 0;
        flyer.maxleft = new GameObject("Left").transform;
        flyer.maxleft.position = new Vector3(-12, 5);
        flyer.maxright = new GameObject("Right").transform;
        flyer.maxright.position = new Vector3(-9, 5);
        Frames(50);
        Assert.True(walker.goleft);
        Assert.Equal(180, walker.transform.eulerAngles.y);
        Assert.Equal(-2, walker.rb.velocity.x);
        Assert.True(walker.anim.GetBool("moving"));
        Assert.True(flyer.goleft);
        Frames(100);
        Assert.False(flyer.goleft);
        Assert.InRange(flyer.transform.position.x, -12.1f, -8.9f);
    }

    [Fact]
    public void StompKillsTheEnemyAndTouchKillsThePlayer()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerPrefs.SetFloat("spawny", 3);
        PlayerScript ps = Player();
        ps.extrajump = true;
        EnemyScript stomped = Enemy(0, 0.5f);
        Frames(45);
        Assert.True(stomped.death);
        Assert.True(stomped.anim.GetBool("death"));
        Assert.False(ps.extrajump);
        Assert.True(ps.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.False(ps.dead);
        stomped.Death();
        Assert.False(stomped.gameObject.activeSelf);
        Frames(100);
        EnemyScript walker = Enemy(-3, 0.5f);
        walker.speed = 2;
        Frames(60);
        Assert.True(ps.dead);
        Assert.False(walker.death);
    }

    [Fact]
    public void ShooterFiresFromItsPoolAndSoundsOnlyNearThePlayer()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        Player();
        CannonBall prefab = Ball("Ball", 0, 0);
        prefab.gameObject.SetActive(false);
        Shooter[] shooters = new[] { 3f, 20f }.Select(x =>
        {
            var shooter = Add<Shooter>("Shooter", x, 3);
            shooter.gameObject.AddComponent<AudioSource>();
            shooter.cannonballprefab = prefab.gameObject;
            shooter.shootpos = shooter.transform;
            shooter.spd = new Vector2(0, 3);
            shooter.shoottime = 0.5f;
            shooter.bulletlife = 1;
            shooter.auddistance = 5;
            return shooter;
        }).ToArray();
        Frames(28);
        CannonBall[] live = Live();
        Assert.Equal(2, live.Length);
        Assert.Equal(new Vector2(0, 3), live[0].rb.velocity);
        Assert.True(live.All(b => b.transform.position.y > 3));
        Assert.True(shooters[0].GetComponent<AudioSource>().isPlaying);
        Assert.False(shooters[1].GetComponent<AudioSource>().isPlaying);
        Frames(50);
        Assert.DoesNotContain(live[0], Live());
    }

    [Fact]
    public void LandingOnABallRemovesItAndTouchingOneKills()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerPrefs.SetFloat("spawny", 3);
        PlayerScript ps = Player();
        ps.extrajump = true;
        CannonBall landed = Ball("Landed", 0, 0.25f);
        Frames(45);
        Assert.False(landed.gameObject.activeSelf);
        Assert.False(ps.extrajump);
        Assert.False(ps.dead);
        Frames(100);
        CannonBall side = Ball("Side", 4, 0.5f);
        side.speed = new Vector2(-5, 0);
        Frames(50);
        Assert.True(ps.dead);

        Engine.Reset();
        PlayerPrefs.SetFloat("spawny", 3);
        ps = Player();
        ps.extrajump = true;
        Ball("NoStomp", 0, 0.25f).nostomp = true;
        Frames(45);
        Assert.True(ps.dead);
    }

    static CloudBoss Cloud(PlayerScript ps, float areaX)
    {
        CannonBall prefab = Ball("Ball", 0, 0);
        prefab.gameObject.SetActive(false);
        var boss = Add<CloudBoss>("CloudBoss", 0, 5);
        boss.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        boss.gameObject.AddComponent<SpriteRenderer>();
        boss.gameObject.AddComponent<AudioSource>();
        boss.anim = boss.gameObject.AddComponent<Animator>();
        boss.trigger = Box("BossArea", areaX, 1, 4, 2, 0, true).gameObject.AddComponent<TriggerArea>();
        boss.cannonballprefab = prefab.gameObject;
        boss.bulletlife = 1;
        boss.shoottime = 0.3f;
        boss.shootplayerspd = 5;
        boss.colorspd = 5;
        boss.spd = new Vector2(-5, 0);
        boss.spd1 = new[] { new Vector2(-3, -3), new Vector2(3, -3) };
        boss.shootpos = boss.transform;
        boss.playertransform = ps.transform;
        boss.bottomofhead = Child(boss, 0, 0.3f);
        boss.normcol = Color.white;
        boss.hurtcol = new Color(1, 0, 0);
        boss.deadcol = new Color(0.2f, 0.2f, 0.2f);
        return boss;
    }

    [Fact]
    public void CloudBossShootsStraightThenAtThePlayerThenAttacks()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerPrefs.SetFloat("spawnx", 10);
        PlayerScript ps = Player();
        CloudBoss boss = Cloud(ps, 10);
        Frames(2);
        Assert.True(boss.anim.GetBool("Transform"));
        Until(() => boss.secondattack > 5);
        Assert.Equal(new Vector2(-5, 0), Live()[0].speed);
        Until(() => boss.secondattack > 25);
        Assert.Equal(1, boss.shoottime);
        Assert.Equal((Vector2)(ps.transform.position - boss.transform.position).normalized * 5, Live()[0].speed);
        Until(() => boss.anim.GetBool("attack"));
        Assert.True(boss.secondattack >= 30);
        int before = Live().Length;
        boss.Shoot1();
        Assert.Equal(before + 2, Live().Length);
        boss.SecondattackZero();
        Assert.Equal(0.3f, boss.shoottime);
        Assert.False(boss.anim.GetBool("attack"));
        Assert.False(ps.dead);
    }

    [Fact]
    public void CloudBossFallsToThreeStompsAndKillsOnTouch()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerPrefs.SetFloat("spawny", 8);
        PlayerScript ps = Player();
        ps.extrajump = true;
        CloudBoss boss = Cloud(ps, 30);
        SpriteRenderer sprite = boss.GetComponent<SpriteRenderer>();
        Until(() => boss.life == 2);
        Assert.NotEqual(Color.white, sprite.color);
        Until(() => boss.life == 0);
        Assert.True(boss.anim.GetBool("dead"));
        Frames(400);
        Assert.True(sprite.color == boss.deadcol);
        Assert.False(ps.dead);

        Engine.Reset();
        ps = Player();
        boss = Cloud(ps, 30);
        boss.transform.position = new Vector3(0, 1);
        Frames(5);
        Assert.True(ps.dead);
    }

    static T Snow<T>(PlayerScript ps) where T : SnowBoss
    {
        CannonBall big = Ball("Big", 0, 0), small = Ball("Small", 0, 0);
        big.gameObject.SetActive(false);
        small.gameObject.SetActive(false);
        var boss = Add<T>("Boss", 0, 6);
        boss.gameObject.AddComponent<Animator>();
        boss.objects = new[] { new GameObject("Shield") };
        boss.shootpos = new[] { boss.transform };
        boss.playertransform = ps.transform;
        boss.maxleftshoot = new GameObject("Left").transform;
        boss.maxleftshoot.position = new Vector3(-5, 0);
        boss.maxrightshoot = new GameObject("Right").transform;
        boss.maxrightshoot.position = new Vector3(5, 0);
        boss.cannonballprefab = big.gameObject;
        boss.scannonprefab = small.gameObject;
        boss.bulletlife = 5;
        boss.shootplayerspd = 4;
        boss.shootplayerspdsmall = 2;
        return boss;
    }

    [Fact]
    public void SnowBossAnimationEventsFireItsAttacks()
    {
        BackGroundMusic music = Music();
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerPrefs.SetFloat("spawnx", 3);
        PlayerScript ps = Player();
        SnowBoss boss = Snow<SnowBoss>(ps);
        boss.musicvolscript = Add<MusicVolume>("BossMusic", 0, 0);
        boss.musicvolscript.aud = boss.gameObject.AddComponent<AudioSource>();
        boss.musicvolscript.step = 0.25f;
        Animator anim = boss.GetComponent<Animator>();
        Frames(1);
        Assert.False(music.gameObject.activeSelf);
        Vector2 atPlayer = (ps.transform.position - boss.transform.position).normalized;
        for (int i = 0; i < 4; i++)
        {
            Assert.False(anim.GetBool("Trigger2"));
            boss.ShootAtPlayer(0);
        }
        Assert.True(anim.GetBool("Trigger2"));
        Frames(1);
        Assert.Equal(atPlayer * 4, Live()[0].speed);
        Vector2 v = Shot(() => boss.ShootAtRandom(0)).speed;
        float x = 6 * v.x / -v.y;
        Assert.InRange(x, -5, 5);
        Assert.Equal(4, v.magnitude, 3);
        CannonBall small = Shot(() => boss.ShootAtPlayerSmall(0));
        Assert.Equal("Small(Clone)", small.gameObject.name);
        Assert.Equal(atPlayer * 2, small.speed);
        Assert.Equal(2, Shot(() => boss.ShootAtRandomSmall(0)).speed.magnitude, 3);
        int before = Live().Length;
        boss.ShootAtPlayerSmallSpecial(0);
        Assert.Equal(before + 9, Live().Length);
        Assert.False(anim.GetBool("Trigger1"));
        for (int i = 0; i < 8; i++)
        {
            boss.ShootAtPlayerSmall(0);
        }
        Assert.True(anim.GetBool("Trigger1"));
        Assert.Equal(new Vector2(4, 0), Shot(() => boss.ShootRight(0)).speed);
        Assert.Equal(new Vector2(-4, 0), Shot(() => boss.ShootLeft(0)).speed);
        boss.VolChange();
        Assert.Equal(0.75f, boss.musicvolscript.aud.volume);
        boss.SetObjectFalse(0);
        Assert.False(boss.objects[0].activeSelf);
        boss.SetObjectTrue(0);
        Assert.True(boss.objects[0].activeSelf);
    }

    [Fact]
    public void PirateCutSceneHoldsThePlayerThenStartsTheBoss()
    {
        Music();
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        PirateBoss pirate = Snow<PirateBoss>(ps);
        pirate.enabled = false;
        var stopper = Add<PlayerStopper>("CutScene", 0, 0);
        stopper.ps = ps;
        stopper.anim1 = Add<Animator>("Ship", 0, 0);
        stopper.anim2 = pirate.GetComponent<Animator>();
        stopper.anim2.enabled = false;
        stopper.piratescript = pirate;
        stopper.parachute = new GameObject("Parachute");
        stopper.wall = new GameObject("Wall");
        stopper.wall.SetActive(false);
        Frames(2);
        ps.RightMove();
        Frames(5);
        stopper.PlayerDisable();
        float x = ps.transform.position.x;
        Frames(10);
        Assert.Equal(x, ps.transform.position.x);
        Assert.False(ps.enabled);
        Assert.False(ps.anim.GetBool("moving"));
        Assert.Empty(Live());
        stopper.PlayerEnable();
        Frames(1);
        Assert.True(ps.enabled);
        Assert.False(stopper.anim1.enabled);
        Assert.True(stopper.anim2.enabled);
        Assert.False(stopper.parachute.activeSelf);
        Assert.True(stopper.wall.activeSelf);
        pirate.ShootAtPlayer(0);
        Assert.Single(Live());
    }
}
