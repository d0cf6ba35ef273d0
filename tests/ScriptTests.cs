/*
 * Tests that drive Player and Fps one Update at a time, without the frame loop or its gravity, so
 * any velocity change comes from Player itself. xUnit builds a new class instance for each test,
 * so each test gets its own player, camera and output writer. The constructor sends console output
 * into the writer and starts the player at ground height 0.18. Frame sets the shared Input fields
 * and then runs one Update. Swipe uses two frames: a press, then a held frame at the end point.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScriptTests
{
    /// <summary>
    /// This is a field initializer, so the camera exists before the constructor calls player.Start.
    /// </summary>
    readonly Transform cam = new GameObject("Main Camera").transform;
    /// <summary>
    /// Console.SetOut is process-wide, so this writer holds every line the player prints during the
    /// test.
    /// </summary>
    readonly StringWriter output = new();
    readonly Player player = new()
    {
        rigidbody = new Rigidbody(),
        animation = new Animation { clip = new AnimationClip { name = "Jump" } },
        lane = Segments(4),
        grass = Segments(2),
        empty = new Transform { rotation = new Quaternion(-0.3826834f, 0, 0, 0.9238795f) },
    };

    /// <summary>
    /// Each segment has x 0, and z alternates 0, 32, 0, 32, the layout the recycling test expects.
    /// </summary>
    static Transform[] Segments(int n) => Enumerable.Range(0, n).Select(i => new Transform { position = new Vector3(0, 0, i % 2 * 32) }).ToArray();

    public ScriptTests()
    {
        Console.SetOut(output);
        player.transform.position = new Vector3(0, 0.18f, 0);
        player.Start();
    }

    /// <summary>
    /// Input fields are static and shared, so each frame sets all three rather than relying on
    /// earlier values.
    /// </summary>
    void Frame(bool down = false, bool held = false, float x = 0, float y = 0)
    {
        (Input.mouseDown, Input.mouseHeld, Input.mousePosition) = (down, held, new Vector3(x, y, 0));
        player.Update();
    }

    void Swipe(float x0, float y0, float x1, float y1)
    {
        Frame(true, true, x0, y0);
        Frame(false, true, x1, y1);
    }

    [Fact]
    public void FpsRaisesTheCapAndSamplesOncePastTheInterval()
    {
        var fps = new Fps();
        fps.Start();
        Assert.Equal(300, Application.targetFrameRate);
        // At 0.25 s and 0.5 s no sample has been taken yet. At 0.6 s, three frames in 0.6 s give
        // 5. At 1.0 s it is only 0.4 s since the last sample, so the rate stays 5. At 1.2 s, two
        // frames in 0.6 s give 3.333.
        foreach (var (time, rate) in new[] { (0.25f, 0f), (0.5f, 0), (0.6f, 5), (1, 5), (1.2f, 2 / 0.6f) })
        {
            Time.realtimeSinceStartup = time;
            fps.Update();
            Assert.Equal(rate, fps.fps, 3);
        }
    }

    [Fact]
    public void RunnerRunsOnTheGroundAndPlaysItsClipInTheAir()
    {
        player.transform.rotation = player.empty.rotation;
        Frame();
        Assert.Equal(new Vector3(0, 0, 2), player.rigidbody.velocity);
        Assert.Null(player.animation.playing);
        player.transform.position = new Vector3(0, 0.5f, 0);
        player.rigidbody.velocity = Vector3.up;
        Frame();
        Assert.Equal(Vector3.up, player.rigidbody.velocity);
        Assert.Equal("Jump", player.animation.playing);
    }

    [Fact]
    public void CameraFollowsTheRunnerAtItsOwnHeight()
    {
        cam.position = new Vector3(5, 1, 0);
        player.transform.position = new Vector3(2, 0.18f, 10);
        Frame();
        // x and z follow the runner, and y keeps the camera's own height of 1.
        Assert.Equal(new Vector3(2, 1, 10 - 0.557413f), cam.position);
    }

    [Fact]
    public void SegmentsLeapAheadOnceTheCameraIsSixteenPast()
    {
        // The camera sits 0.557413 behind the runner. At runner z 16.5 it is at 15.94, which is
        // not yet 16 past the segments at 0. At 16.6 it is at 16.04, so those segments jump 64
        // ahead. At 48.6 the segments at 32 jump to 96.
        foreach (var (z, first, second) in new[] { (16.5f, 0, 32), (16.6f, 64, 32), (48.6f, 64, 96) })
        {
            player.transform.position = new Vector3(0, 0.18f, z);
            Frame();
            // Lanes are listed first, then grass, and both follow the same 0/32 pattern.
            Assert.Equal(new float[] { first, second, first, second, first, second }, player.lane.Concat(player.grass).Select(t => t.position.z));
        }
    }

    [Fact]
    public void UpSwipeFromTheGroundJumpsOncePerPress()
    {
        Swipe(100, 100, 100, 150);
        Assert.Equal(player.empty.forward * 4, player.rigidbody.velocity);
        Assert.True(player.jump);
        // Moving further while the press is still held does not start a second jump.
        Frame(false, true, 100, 200);
        Assert.Equal(player.empty.forward * 4, player.rigidbody.velocity);
        Assert.True(player.jump);
        // The runner is now airborne with the jump flag still set, so this second up-swipe adds no
        // output.
        player.transform.position = new Vector3(0, 0.5f, 0);
        Swipe(100, 100, 100, 150);
        Assert.Equal("Jump Up\n", output.ToString());
    }

    [Fact]
    public void SideAndDownSwipesAreNamedAndSmallMovesIgnored()
    {
        // The swipes are: 50 left, 50 right, 50 down, and a 7-by-7 move that produces no output.
        Swipe(100, 100, 50, 110);
        Swipe(100, 100, 150, 90);
        Swipe(100, 100, 110, 50);
        Swipe(100, 100, 107, 107);
        Assert.Equal("Jump Left\nJump Right\nSlide\n", output.ToString());
    }
}
