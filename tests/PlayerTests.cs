/*
 * Drives a PlayerScript through the test engine inherited from Game. Each test builds a floor with
 * Box, spawns the player and waits with Frames. It then calls the player's input methods or
 * presses keys, and checks velocity, position, rotation, animator flags and audio. Frame counts
 * assume the 0.02 s step used in the jump test's gravity sum.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void ZipCodeLogsItsOwnSource()
    {
        Add<ZipCode>("Quine", 0, 0);
        string log = Log(() => Frames(1));
        // The log is trimmed, so only the text printed during that one frame has to match the
        // expected source.
        Assert.Equal("using System.Collections;using System.Collections.Generic;using UnityEngine;public class ZipCode : MonoBehaviour {string x =\"using System.Collections;using System.Collections.Generic;using UnityEngine;public class ZipCode : MonoBehaviour {string x =;void Start () {string a =, b =;x = x.Insert(124,a+x+a);x = x.Insert(400, a+b+a+a);x = x.Insert(409,a+b+b+a);Debug.Log(x);}}\";void Start () {string a =\"\\\"\", b =\"\\\\\";x = x.Insert(124,a+x+a);x = x.Insert(400, a+b+a+a);x = x.Insert(409,a+b+b+a);Debug.Log(x);}}", log.Trim());
    }

    [Fact]
    public void ButtonsRunAndTurnThePlayerOnTheGround()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        var rb = ps.GetComponent<Rigidbody2D>();
        // Two idle frames let the new player settle before any input.
        Frames(2);
        ps.RightMove();
        Frames(10);
        Assert.True(ps.grounded);
        Assert.Equal(5, rb.velocity.x, 3);
        Assert.True(ps.transform.position.x > 0.8f);
        Assert.True(ps.anim.GetBool("moving"));
        ps.LeftMove();
        Frames(1);
        // Moving left sets the y rotation to 180 and reverses the speed to -5.
        Assert.Equal(180, ps.transform.eulerAngles.y);
        Assert.Equal(-5, rb.velocity.x, 3);
        ps.StopMove();
        Frames(1);
        Assert.Equal(0, rb.velocity.x);
        Assert.False(ps.anim.GetBool("moving"));
    }

    [Fact]
    public void KeysMoveThePlayerWhenKeyboardIsOn()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        Frames(2);
        // Keys are read once keyboard is set. Pressing w lifts the player off the floor with no
        // sideways speed left.
        ps.keyboard = true;
        Engine.Press("a");
        Frames(5);
        Assert.True(ps.transform.position.x < -0.3f);
        Engine.Release("a");
        Engine.Press("w");
        Frames(3);
        Assert.Equal(0, ps.GetComponent<Rigidbody2D>().velocity.x);
        Assert.False(ps.grounded);
    }

    [Fact]
    public void OnIceTheSpeedEasesToNothing()
    {
        Box("Ice", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        ps.onice = true;
        var rb = ps.GetComponent<Rigidbody2D>();
        Frames(2);
        ps.RightMove();
        Frames(3);
        ps.StopMove();
        Frames(1);
        // One frame after stopping on ice, the speed is still between 4 and 4.9. After 100 more
        // frames it is below 0.01.
        Assert.InRange(rb.velocity.x, 4, 4.9f);
        Frames(100);
        Assert.InRange(rb.velocity.x, 0, 0.01f);
    }

    [Fact]
    public void JumpOnlyFromTheGround()
    {
        Box("Ground", 0, -0.5f, 40, 1);
        PlayerScript ps = Player();
        var rb = ps.GetComponent<Rigidbody2D>();
        Frames(2);
        ps.Jump();
        Frames(1);
        // 8 − 9.81 × 0.02 ≈ 7.804 is a jump speed of 8 after one 0.02 s step of gravity.
        Assert.Equal(8 - 9.81f * 0.02f, rb.velocity.y, 3);
        Assert.Same(ps.jumpclip, ps.audjump.clip);
        Assert.True(ps.audjump.isPlaying);
        Frames(5);
        float rising = rb.velocity.y;
        ps.Jump();
        Frames(1);
        Assert.False(ps.grounded);
        Assert.True(rb.velocity.y < rising);
        Frames(200);
        Assert.True(ps.grounded);
        Assert.Equal(0.5f, ps.transform.position.y, 3);
    }

    [Fact]
    public void ExtraJumpIsReadyAgainHalfASecondLater()
    {
        // No floor is built, and the spawny key is set to 10 before the player is made.
        PlayerPrefs.SetFloat("spawny", 10);
        PlayerScript ps = Player();
        var rb = ps.GetComponent<Rigidbody2D>();
        ps.extrajump = true;
        Frames(10);
        ps.ExtraJump();
        Frames(1);
        Assert.True(rb.velocity.y > 7);
        ps.ExtraJump();
        Frames(1);
        // The second call gives no new boost and clears extrajump. The flag is set again 26 frames
        // after the first call, about 0.52 s.
        Assert.True(rb.velocity.y < 8);
        Assert.False(ps.extrajump);
        Frames(24);
        Assert.True(ps.extrajump);
    }
}
