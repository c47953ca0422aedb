/*
 * Runs the example scenes through the console commands and checks the objects, texts, files and
 * output they leave. Each test begins with Program.Start, whose scene load clears the engine's
 * object, destroy and coroutine lists, so no objects carry over. Time is not reset and keeps
 * counting on from earlier tests. Engine, Time and Input are static, so the assembly attribute
 * stops tests from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// First throws when no joined object has the name. Objects made during the current frame join
    /// only at its end.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    static void Run(params string[] commands) => Array.ForEach(commands, Program.Command);

    static string Output(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Run(commands);
        Console.SetOut(console);
        return output.ToString();
    }

    // Runs the frames; each copy with the time it appeared, where, and when it was last seen.
    static Dictionary<GameObject, (float born, Vector3 spawn, float seen)> Copies(string suffix, int frames)
    {
        var copies = new Dictionary<GameObject, (float born, Vector3 spawn, float seen)>();
        for (int frame = 0; frame <= frames; frame++, Engine.Frame())
        {
            foreach (GameObject copy in Engine.objects.Where(o => o.activeSelf && o.name.EndsWith(suffix)))
            {
                // The first sighting records the birth time and spawn position; later sightings
                // only move the last-seen time.
                copies[copy] = copies.TryGetValue(copy, out var c) ? (c.born, c.spawn, Time.time) : (Time.time, copy.transform.position, Time.time);
            }
        }
        float[] births = copies.Values.Select(c => c.born).Order().ToArray();
        Assert.True(births.Length > 5);
        // Zip pairs each birth with the one before it, so every gap between consecutive spawns
        // must lie between 0.19 and 0.53 s.
        Assert.All(births.Skip(1).Zip(births), t => Assert.InRange(t.First - t.Second, 0.19f, 0.53f));
        return copies;
    }

    [Fact]
    public void MouseTurnsCameraAndStopsAtEightyDegrees()
    {
        Program.Start("Game");
        Run("move 10 5");
        // 50 degrees right, 25 up.
        Assert.Equal(0.694f, Find("Camera").transform.forward.x, 3);
        Assert.Equal(0.423f, Find("Camera").transform.forward.y, 3);
        Run("move 0 100");
        // 5 × 100 = 500 more degrees up is held at 80°, and sin 80° = 0.985. The move down below
        // stops at -80°.
        Assert.Equal(0.985f, Find("Camera").transform.forward.y, 3);
        Run("move 0 -300");
        Assert.Equal(-0.985f, Find("Camera").transform.forward.y, 3);
    }

    [Fact]
    public void CountdownStopsAtZeroAndShowsFinalScore()
    {
        Program.Start("Game");
        // Two seconds is 100 frames, so a countdown from 60 reads 58. After 59 more seconds it
        // rests at 0 instead of going below.
        Run("wait 2");
        Assert.Equal("58", Text("Countdown"));
        Assert.Equal("", Text("FinalScore"));
        Run("wait 59");
        Assert.Equal("0", Text("Countdown"));
        Assert.Equal("最終分數：0", Text("FinalScore"));
    }

    [Fact]
    public void ButtonLoadsItsScene()
    {
        Program.Start("Menu");
        Run("click");
        // The click frame ends by building the Game scene, so the camera is present right after
        // it.
        Assert.Contains(Engine.objects, o => o.name == "Camera");
    }

    [Fact]
    public void ButtonWithUnknownSceneKeepsTheScene()
    {
        Program.Start("Menu");
        Find("StartButton").GetComponent<Scene_Manager>().sceneName = "Nowhere";
        Assert.Contains("not been added to the build settings", Output("click"));
        Assert.Contains(Engine.objects, o => o.name == "StartButton");
    }

    [Fact]
    public void CarDrivesForwardAndTurnsItsWheels()
    {
        Program.Start("Game");
        float start = Find("Car").transform.position.z;
        Run("wait 1");
        // Fifty frames of 0.02 s pass, so a gain of 10 units along z is 10 units per second. The
        // wheels see 51 frames because Start's second frame also ran Update.
        Assert.Equal(start + 10f, Find("Car").transform.position.z, 3);
        // 51 frames of 2 degrees about x: forward is (0, -sin 102°, cos 102°).
        Assert.Equal(-0.978f, Find("FrontWheel").transform.forward.y, 3);
        Assert.Equal(-0.208f, Find("BackWheel").transform.forward.z, 3);
    }

    [Fact]
    public void EnemiesAppearInRangeAndWalkOneWay()
    {
        Program.Start("Game");
        foreach (var (enemy, e) in Copies("Enemy(Clone)", 200))
        {
            Assert.InRange(e.spawn.x, 30f, 50f);
            Assert.InRange(e.spawn.z, -40f, -20f);
            Vector3 walked = enemy.transform.position - e.spawn;
            if (enemy.activeSelf)
            {
                // Only copies still active are checked. They move along one axis, so x + z is the
                // signed distance walked, and 5 units per second of life is expected.
                Assert.True(walked.x == 0f || walked.z == 0f);
                Assert.Equal(5f * (Time.time - e.born), Math.Abs(walked.x + walked.z), 2);
            }
        }
    }

    [Fact]
    public void ZoneRemovesEnemiesOnly()
    {
        Program.Start("Game");
        GameObject Walker(string tag)
        {
            // Both walkers start at z = -34, a gap of 4 from the zone's centre. That is above the
            // 3.5 needed to touch it, so they enter the zone only while walking.
            GameObject walker = UnityEngine.Object.Instantiate(Find("EnemySpawner").GetComponent<EnemySpawner>().enemyPrefab, new Vector3(40f, 0f, -34f), Quaternion.identity);
            walker.tag = tag;
            walker.GetComponent<EnemyController>().SetMoveDirection(Vector3.forward);
            return walker;
        }
        GameObject enemy = Walker("Enemy"), stranger = Walker("Untagged");
        Run("wait 0.2");
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.True(stranger.activeSelf && Engine.objects.Contains(stranger));
        // A position past -33.5 means the untagged walker did enter the zone and was left in
        // place.
        Assert.True(stranger.transform.position.z > -33.5f);
    }

    [Fact]
    public void SpawnerMakesCopiesThatLastTenSeconds()
    {
        Program.Start("Game");
        var cars = Copies("Car(Clone)", 600);
        float last = cars.Values.Max(c => c.seen);
        foreach (var (car, c) in cars)
        {
            Assert.InRange(c.spawn.x, -25f, -15f);
            Assert.InRange(c.spawn.z, 25f, 35f);
            Assert.Equal(1f, car.transform.forward.x, 3);
            Assert.Same(Find("SpawnedObjects").transform, car.transform.parent);
            // Copies still present at the last look are given 10 so they pass; the rest must have
            // lived 9.97 to 10.01 s.
            Assert.InRange(c.seen < last ? c.seen - c.born : 10f, 9.97f, 10.01f);
        }
        Assert.Contains(cars.Values, c => c.seen < last);
    }

    [Fact]
    public void ZoomedPhotoScoresVisibleTargets()
    {
        Program.Start("Game");
        Run("press 1", "wait 1");
        Assert.Equal(6f, Find("Camera").GetComponent<Camera>().fieldOfView, 0);
        // Two visible targets at 58 points each give 116.
        Run("press 0");
        // 58 whole seconds left, Target3 hidden by the obstacle.
        Assert.Equal("Score: 116", Text("Score"));
        Assert.Equal("Evaluate: I will never be your model again.", Text("Rating"));
        Run("release 1", "wait 1");
        Assert.Equal("Time: 58", Text("PhotoTime"));
        Assert.Equal(60f, Find("Camera").GetComponent<Camera>().fieldOfView, 0);
    }

    [Theory]
    [InlineData(20, "Your photography is average.")]
    [InlineData(60, "You captured me so naturally.")]
    [InlineData(90, "Your photography skills are so great.")]
    [InlineData(110, "")]
    public void RatingFollowsScoreBands(int targets, string rating)
    {
        Program.Start("Game");
        Find("Camera").GetComponent<PhotoGame>().targets = Enumerable.Repeat(Find("Target2"), targets).ToArray();
        Run("press 1", "press 0");
        // Only two frames pass after Start, so each copy of Target2 is worth 59. That gives 1180
        // for 20 targets, 3540 for 60, 5310 for 90 and 6490 for 110.
        Assert.Equal("Score: " + 59 * targets, Text("Score"));
        Assert.Equal("Evaluate: " + rating, Text("Rating"));
    }

    [Fact]
    public void PhotoIsSavedAndShownAfterTwoSeconds()
    {
        Program.Start("Game");
        string path = Path.Combine(Application.persistentDataPath, "screenshot.png");
        File.Delete(path);
        Assert.Contains(path, Output("press 1", "press 0"));
        // The PNG header's width and height: 640 by 480.
        Assert.Equal(new byte[] { 0, 0, 2, 128, 0, 0, 1, 224 }, File.ReadAllBytes(path)[16..24]);
        Run("release 0");
        File.Delete(path);
        Assert.Equal("", Output("press 0"));
        Assert.False(File.Exists(path));
        Run("wait 2");
        RawImage display = Find("PhotoDisplay").GetComponent<RawImage>();
        Assert.True(display.gameObject.activeSelf);
        Assert.Equal((640, 480), (display.texture.width, display.texture.height));
    }

    [Fact]
    public void ShutterFlashesOnlyWhileZoomed()
    {
        Program.Start("Game");
        RawImage overlay = Find("Overlay").GetComponent<RawImage>();
        Assert.Equal("", Output("press 0"));
        Assert.Contains("Sound: shutter", Output("release 0", "press 1", "press 0"));
        Run("wait 0.25");
        // The overlay's alpha is expected at 0.5 after 0.25 s and at 0 after 0.5 s. It is back to
        // opaque white once 1.05 s have passed.
        Assert.Equal(0.5f, overlay.color.a, 1);
        Run("wait 0.25");
        Assert.Equal(0f, overlay.color.a, 1);
        Run("wait 0.55");
        Assert.Equal(Color.white, overlay.color);
    }
}
