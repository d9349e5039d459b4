/*
 * Builds small scenes with the inherited Box, Add, Player and Mount helpers and the local Child
 * and Crate builders, then runs the engine with Frames. Each test checks the public fields of
 * level objects: mounts, teleports, hazards, switchers, spikes, falling and breakable blocks,
 * trigger areas, timers and camera or scenery followers. Frame counts are read as 0.02 s steps.
 * Objects are placed so that the player, which walks right with RightMove, reaches them within the
 * frames given.
 */
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
    /// <summary>
    /// Creates a new object carrying component T under parent. Passing false to SetParent keeps the
    /// transform local, so the following localPosition is an offset from the parent.
    /// </summary>
    static T Child<T>(Component parent, string name, float x, float y) where T : Component
    {
        var child = new GameObject(name).AddComponent<T>();
        child.transform.SetParent(parent.transform, false);
        child.transform.localPosition = new Vector3(x, y);
        return child;
    }

    /// <summary>
    /// Assembles a one-unit BreakBox with three parts: a bottom marker 0.4 below its centre, an
    /// inactive debris child that gets an upward force of 50, and a sprite child switched off on
    /// break. maxtimer of 1 is the delay the break test waits out before expecting the debris to
    /// vanish.
    /// </summary>
    static BreakBox Crate(float x, float y)
    {
        var box = Box("Crate", x, y, 1, 1).gameObject.AddComponent<BreakBox>();
        box.bottomofhead = Child<Transform>(box, "Bottom", 0, -0.4f);
        var part = Child<BoxParts>(box, "Debris", 0, 0);
        // Gravity is off on the debris, so its y velocity after the break comes only from the
        // force.
        part.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        part.force = new Vector2(0, 50);
        part.gameObject.SetActive(false);
        box.activatewhenbreak = new[] { part.gameObject };
        box.deactivatewhenbreak = new[] { Child<SpriteRenderer>(box, "Look", 0, 0).gameObject };
        box.maxtimer = 1;
        return box;
    }

    [Fact]
    public void MountCarriesThePlayerThroughATeleportAndGivesItBack()
    {
        Box("Ground", 0, -0.5f, 60, 1);
        PlayerScript ps = Player();
        ps.extrajump = true;
        // extrajump is set first so the end of the test can show that leaving the mount clears it.
        FlappyScript flap = Mount(ps, 2);
        var teleport = Box("Teleport", 7, 1, 0.5f, 2, 0, true).gameObject.AddComponent<Teleport>();
        teleport.gameObject.AddComponent<AudioSource>();
        teleport.hasaud = true;
        teleport.teleportto = new GameObject("Target").transform;
        teleport.teleportto.position = new Vector3(20, 0.5f);
        BreakBox crate = Crate(20, 3);
        Frames(2);
        ps.RightMove();
        Frames(15);
        // After 15 frames the player has walked onto the mount. The player object is hidden and
        // parented to the mount, the mount's player copy is shown, and the control sets are
        // swapped.
        Assert.True(flap.onmount);
        Assert.False(ps.gameObject.activeSelf);
        Assert.Same(flap.transform, ps.transform.parent);
        Assert.True(flap.player.activeSelf);
        Assert.False(flap.playercontrols.activeSelf);
        Assert.True(flap.flapcontrols.activeSelf);
        Assert.False(flap.coll.enabled);
        flap.RightMove();
        // Sixty frames to the right carry the mount into the teleport at x 7, which sends it to
        // the target at x 20 and plays the teleport sound.
        Frames(60);
        Assert.True(teleport.GetComponent<AudioSource>().isPlaying);
        flap.StopMove();
        Frames(2);
        Assert.InRange(flap.transform.position.x, 20, 21);
        Assert.False(flap.triggerscript.intriggerarea);
        flap.Jump();
        Frames(1);
        Assert.True(flap.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.True(flap.GetComponent<Animator>().GetBool("Flapping"));
        Assert.True(flap.aud.isPlaying);
        Frames(60);
        // The crate at (20, 3) sits above the landing point, so the flap upward breaks it from
        // below.
        Assert.True(crate.breakbox);
        flap.OffMount();
        Assert.False(flap.onmount);
        Assert.True(ps.gameObject.activeSelf);
        Assert.Null(ps.transform.parent);
        // OffMount puts the real player back at the position of the mount's player copy and
        // unparents it.
        Assert.Equal(flap.player.transform.position, ps.transform.position);
        Assert.False(flap.player.activeSelf);
        Assert.True(flap.playercontrols.activeSelf);
        Assert.False(ps.extrajump);
    }

    [Fact]
    public void HazardsKillThePlayerOnTheMount()
    {
        // Both hazard kinds run on a fresh scene each time, since Engine.Reset clears the previous
        // case. The spike case also gets an empty array of editor markers.
        foreach (bool spike in new[] { false, true })
        {
            Engine.Reset();
            Box("Ground", 0, -0.5f, 60, 1);
            PlayerScript ps = Player();
            FlappyScript flap = Mount(ps, 2);
            BoxCollider2D hazard = Box("Hazard", 8, 0.5f, 1, 1, 0, spike);
            if (spike)
            {
                hazard.gameObject.AddComponent<Spike>().visibleineditor = new GameObject[0];
            }
            else
            {
                hazard.gameObject.AddComponent<DeathCollider>();
            }
            Frames(2);
            ps.RightMove();
            Frames(15);
            flap.RightMove();
            Frames(80);
            // Either hazard kills the player while it rides. The real player is shown again and
            // the mount's copy is hidden.
            Assert.True(ps.dead);
            Assert.True(ps.gameObject.activeSelf);
            Assert.False(flap.player.activeSelf);
        }
    }

    [Fact]
    public void FlapSwitcherSwapsWithTheMount()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        var flap = Add<Rigidbody2D>("Flap", 10, 5);
        flap.gravityScale = 0;
        flap.transform.eulerAngles = new Vector3(0, 0, 30);
        var switcher = Box("Switcher", 3, 1, 1, 2, 0, true).gameObject.AddComponent<FlapSwitcher>();
        switcher.rb = switcher.gameObject.AddComponent<Rigidbody2D>();
        switcher.rb.gravityScale = 0;
        // The switcher gets a tiny nonzero velocity so that the handover to the flap can be told
        // apart from a zero default.
        switcher.rb.velocity = new Vector2(0, 0.001f);
        switcher.Flap = flap.transform;
        switcher.rbFlap = flap;
        Frames(2);
        ps.RightMove();
        Frames(30);
        // When the player reaches the switcher at x 3, it and the flap at x 10 trade places. The
        // switcher takes the flap's 30° rotation, and the flap takes the switcher's velocity.
        Assert.Equal(10, switcher.transform.position.x, 3);
        Assert.Equal(3, flap.transform.position.x, 3);
        Assert.Equal(30, switcher.transform.eulerAngles.z);
        Assert.Equal(new Vector2(0, 0.001f), flap.velocity);
    }

    [Fact]
    public void SpikesPopUpBringOutObjectsAndTakeRandomPlaces()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        Player();
        // The area at x 0 holds the player from the start, so the spike fires within three frames
        // without any walking.
        var area = Box("Area", 0, 1, 4, 2, 0, true).gameObject.AddComponent<TriggerArea>();
        var spike = Box("Spike", 10, 0.25f, 1, 0.5f, 0, true).gameObject.AddComponent<Spike>();
        spike.triggerareascript = area;
        spike.popup = true;
        spike.popupscale = new Vector3(1, 2, 1);
        spike.gameobjectenable = true;
        spike.enableonce = true;
        spike.setparentnull = true;
        spike.enableobj = Child<Transform>(spike, "Arrow", 0, 3).gameObject;
        spike.enableobj.SetActive(false);
        spike.visibleineditor = new[] { Child<Transform>(spike, "Marker", 0, 0).gameObject };
        var randomizer = Add<SpikeRandomizer>("Randomizer", 0, 0);
        randomizer.spikes = new[] { new GameObject("S1").transform, new GameObject("S2").transform };
        randomizer.spikes[1].position = new Vector3(0, 4);
        randomizer.maxleft = 20;
        randomizer.maxright = 30;
        Frames(3);
        // After it fires, the marker is hidden and the spike is scaled to popupscale. The arrow is
        // shown and unparented, and enableonce has cleared gameobjectenable.
        Assert.False(spike.visibleineditor[0].activeSelf);
        Assert.Equal(new Vector3(1, 2, 1), spike.transform.localScale);
        Assert.True(spike.enableobj.activeSelf);
        Assert.Null(spike.enableobj.transform.parent);
        Assert.False(spike.gameobjectenable);
        // Only x is randomised between maxleft 20 and maxright 30. The second spike keeps its y of
        // 4, and ReRandomSpike repeats the draw.
        Assert.InRange(randomizer.spikes[0].position.x, 20, 30);
        Assert.Equal(4, randomizer.spikes[1].position.y);
        randomizer.spikes[0].position = Vector3.zero;
        randomizer.ReRandomSpike();
        Assert.InRange(randomizer.spikes[0].position.x, 20, 30);
    }

    [Fact]
    public void FallingBlockDropsAfterItIsTouched()
    {
        var block = Box("Block", 0, -0.5f, 2, 1).gameObject.AddComponent<FallingBlock>();
        block.maxtimer = 0.5f;
        block.finalspd = 20;
        block.layerint = 3;
        block.disableatfinalpos = true;
        block.finalpositiontransform = new GameObject("Final").transform;
        block.finalpositiontransform.position = new Vector3(0, -10);
        Player();
        // maxtimer of 0.5 s is 25 frames. After 20 frames the timer has started but the block has
        // not moved. After 30 frames it is on layer 3 and falling.
        Frames(20);
        Assert.True(block.starttime);
        Assert.Equal(-0.5f, block.transform.position.y);
        Frames(10);
        Assert.Equal(3, block.gameObject.layer);
        Assert.True(block.transform.position.y < -0.5f);
        // Falling 9.5 units to y -10 at speed 20 takes about 0.475 s, well within the 40 frames
        // before it is expected to be switched off.
        Frames(40);
        Assert.False(block.gameObject.activeSelf);
    }

    [Fact]
    public void BoxBreaksWhenHitFromBelowAndItsDebrisGoes()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        BreakBox crate = Crate(0, 3);
        crate.gameObject.AddComponent<AudioSource>();
        GameObject debris = crate.activatewhenbreak[0];
        Frames(2);
        // The crate at (0, 3) is directly over the player, so the jump strikes its underside.
        ps.Jump();
        Frames(30);
        Assert.True(crate.breakbox);
        Assert.False(crate.GetComponent<BoxCollider2D>().enabled);
        Assert.True(crate.GetComponent<AudioSource>().isPlaying);
        Assert.True(debris.activeSelf);
        Assert.True(debris.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.False(crate.deactivatewhenbreak[0].activeSelf);
        // 50 frames are 1 s, the crate's maxtimer, after which the debris is expected gone.
        Frames(50);
        Assert.False(debris.activeSelf);
    }

    [Fact]
    public void BoxWithAnAreaBreaksWhenItIsEnteredAndKeepsItsDebris()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        Player();
        BreakBox crate = Crate(10, 3);
        crate.hastriggerarea = true;
        crate.notimer = true;
        crate.triggerscript = Box("Area", 0, 1, 2, 2, 0, true).gameObject.AddComponent<TriggerArea>();
        // The crate at x 10 is never touched. It breaks because the player stands in its area, and
        // notimer keeps the debris active.
        Frames(100);
        Assert.True(crate.breakbox);
        Assert.True(crate.activatewhenbreak[0].activeSelf);
    }

    [Fact]
    public void PlayerRidesAStandBlockUntilItLeaves()
    {
        var block = Box("Block", 0, -0.5f, 4, 1).gameObject.AddComponent<StandBlock>();
        block.bottomofhead = Child<Transform>(block, "Top", 0, 0.4f);
        PlayerScript ps = Player();
        Frames(3);
        // The player standing on the block is parented to it. Moving the block by 2 therefore
        // carries the player to x 2, until a jump unparents it.
        Assert.Same(block.transform, ps.transform.parent);
        block.transform.position += new Vector3(2, 0);
        Frames(1);
        Assert.Equal(2, ps.transform.position.x, 3);
        ps.Jump();
        Frames(5);
        Assert.Null(ps.transform.parent);
    }

    [Fact]
    public void AreasSwitchObjectsAnimationsAndRotations()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        var area = Box("Area", 3, 1, 1, 2, 0, true).gameObject.AddComponent<TriggerArea>();
        var switcher = Add<TriggerEnableDisable>("Switch", 0, 0);
        switcher.inarea = area;
        switcher.switchback = true;
        switcher.enable = new[] { new GameObject("On") };
        switcher.enable[0].SetActive(false);
        switcher.disable = new[] { new GameObject("Off") };
        var animate = Add<AnimateOnTrigger>("Animate", 0, 0);
        animate.anim = animate.gameObject.AddComponent<Animator>();
        animate.triggerareascript = area;
        var rotate = Add<RotateOnTrigger>("Rotate", 0, 0);
        rotate.triggerareascript = area;
        rotate.spd = 5;
        rotate.to = new Vector3(0, 0, 90);
        Frames(2);
        ps.RightMove();
        // After 25 frames of walking, the player is inside the area at x 3. After 40 more it has
        // passed it, and switchback reverses both object lists.
        Frames(25);
        Assert.True(area.intriggerarea);
        Assert.True(switcher.enable[0].activeSelf);
        Assert.False(switcher.disable[0].activeSelf);
        Assert.True(animate.anim.GetBool("Trigger"));
        Frames(40);
        Assert.False(area.intriggerarea);
        Assert.False(switcher.enable[0].activeSelf);
        Assert.True(switcher.disable[0].activeSelf);
        Frames(300);
        Assert.True(rotate.rotateend);
        // With spd 5, 300 frames are enough for the rotation to reach 90° on z and set rotateend.
        Assert.Equal(new Vector3(0, 0, 90), rotate.transform.eulerAngles);
    }

    [Fact]
    public void TimersShowAndHideObjectsInTurn()
    {
        var timed = Add<TimeEnable>("Timed", 0, 0);
        timed.maxtimer = 0.5f;
        timed.maxtimerwhenenabled = 0.3f;
        timed.enable = new[] { new GameObject("Laser") };
        var group = Add<TimeEnablegroup>("Group", 0, 0);
        group.enableobjects = new[] { new GameObject("G0"), new GameObject("G1") };
        group.maxtimer = new[] { 0.2f, 0.2f };
        var self = Add<SelfDeactivate>("Smoke", 0, 0);
        self.maxtimer = 0.3f;
        // At 0.02 s a frame, the checks fall at 0.24 s, 0.5 s, 0.6 s and 0.92 s. Each 0.2 s group
        // slot has handed over by 0.5 s, and the smoke has shut itself off after 0.3 s. The laser
        // is on after its 0.5 s wait and off again past 0.5 + 0.3 = 0.8 s.
        Frames(12);
        Assert.True(group.enableobjects[0].activeSelf);
        Assert.False(group.enableobjects[1].activeSelf);
        Frames(13);
        Assert.False(group.enableobjects[0].activeSelf);
        Assert.True(group.enableobjects[1].activeSelf);
        Assert.False(self.gameObject.activeSelf);
        Frames(5);
        Assert.True(timed.enable[0].activeSelf);
        Frames(16);
        Assert.False(timed.enable[0].activeSelf);
    }

    [Fact]
    public void SceneryFollowsSpinsAndPrewarms()
    {
        var player = new GameObject("Player").transform;
        player.position = new Vector3(50, 2);
        Add<Rotate>("Mill", 0, 0).spd = 90;
        var follow = Add<FollowPos>("Follow", 0, 0);
        follow.t = player;
        var xaxis = Add<FollowXaxis>("Sky", 0, 7);
        xaxis.transform.position = new Vector3(0, 7, 5);
        xaxis.player = player;
        var cam = Add<CameraScript>("Camera", 0, 0);
        cam.player = player;
        cam.xmax = 40;
        cam.ymin = 3;
        cam.ymax = 10;
        cam.transform.position = new Vector3(0, 0, -10);
        var prewarm = Add<SelfActivate>("Fire", 0, 0);
        prewarm.ps = new[] { prewarm.gameObject.AddComponent<ParticleSystem>() };
        Frames(50);
        // 50 frames are 1 s, so a spin speed of 90 gives 90° on z.
        Assert.Equal(90, Object.FindObjectOfType<Rotate>().transform.eulerAngles.z, 3);
        Assert.Equal(player.position, follow.transform.position);
        Assert.Equal(new Vector3(50, 7, 5), xaxis.transform.position);
        // The player at (50, 2) is clamped to xmax 40 and raised to ymin 3, while the camera keeps
        // its z of -10. The sky follows x only, keeping its y of 7 and z of 5.
        Assert.Equal(new Vector3(40, 3, -10), cam.transform.position);
        Assert.True(prewarm.ps[0].isPlaying);
        // The particle system is playing, and the component has turned itself off.
        Assert.False(prewarm.enabled);
    }
}
