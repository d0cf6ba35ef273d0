// The engine's part: lays out the scene, then runs one frame for each line of standard input.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;

var cam = new GameObject("Main Camera").transform;
cam.position = new Vector3(0, 1, 0);
// Lane x is i / 2 in integer division, so it is 0, 0, 1, 1, while z is i % 2 * 32, giving 0, 32,
// 0, 32. The grass sits at x -1 with z 0 and 32.
var player = new Player
{
    rigidbody = new Rigidbody(),
    animation = new Animation { clip = new AnimationClip { name = "Jump" } },
    lane = Enumerable.Range(0, 4).Select(i => new Transform { position = new Vector3(i / 2, 0, i % 2 * 32) }).ToArray(),
    grass = Enumerable.Range(0, 2).Select(i => new Transform { position = new Vector3(-1, 0, i * 32) }).ToArray(),
    empty = new Transform { rotation = new Quaternion(-0.3826834f, 0, 0, 0.9238795f) },
    distance = 1,
};
// 0.18 is the floor height that the clamp below restores.
player.transform.position = new Vector3(0, 0.18f, 0);
var fps = new Fps();
player.Start();
fps.Start();

var clock = Stopwatch.StartNew();
string line;
for (var frame = 1; (line = Console.ReadLine()) != null; frame++)
{
    // Spins until at least 1/targetFrameRate seconds have passed since the last frame stamp.
    // Fps.Start sets this rate, and the tests expect 300.
    while (clock.Elapsed.TotalSeconds - Time.realtimeSinceStartup < 1.0 / Application.targetFrameRate)
        Thread.Sleep(0);
    // dt is the time since the previous stamp, and adding it keeps Time.realtimeSinceStartup equal
    // to the stopwatch.
    var dt = (float)clock.Elapsed.TotalSeconds - Time.realtimeSinceStartup;
    Time.realtimeSinceStartup += dt;

    var body = player.rigidbody;
    // Velocity is updated before position, so this frame's gravity already moves the runner.
    body.velocity -= Vector3.up * (9.81f * dt);
    player.transform.position += body.velocity * dt;
    // Below the floor the runner is put back at 0.18, and only downward velocity is dropped.
    if (player.transform.position.y < 0.18f)
    {
        player.transform.position = player.transform.position with { y = 0.18f };
        body.velocity = body.velocity with { y = Math.Max(0, body.velocity.y) };
    }

    // Exactly two tokens mean the pointer is held at that point. Any other count, including a
    // blank line, means released, and float.Parse throws on tokens that are not numbers.
    var xy = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Input.mouseDown = xy.Length == 2 && !Input.mouseHeld;
    Input.mouseHeld = xy.Length == 2;
    if (Input.mouseHeld)
        Input.mousePosition = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
    // Cleared each frame, so the printed clip is one that Update played in that frame.
    player.animation.playing = null;
    player.Update();
    fps.Update();

    if (frame % 50 == 0)
        Console.WriteLine($"{frame} fps {fps.fps:F0} runner {P(player.transform.position)} camera {P(cam.position)} " +
            $"lanes {string.Join(" ", player.lane.Select(t => t.position.z))} grass {string.Join(" ", player.grass.Select(t => t.position.z))} clip {player.animation.playing}");
}

static string P(Vector3 v) => $"({v.x:F2}, {v.y:F2}, {v.z:F2})";
