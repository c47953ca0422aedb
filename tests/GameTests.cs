using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void MouseTurnsCameraAndStopsAtEightyDegrees()
    {
        Program.Start("Game");
        Program.Command("move 10 5");
        Vector3 forward = Find("Camera").transform.forward;
        Assert.Equal(MathF.Cos(25f * MathF.PI / 180f) * MathF.Sin(50f * MathF.PI / 180f), forward.x, 3);
        Assert.Equal(MathF.Sin(25f * MathF.PI / 180f), forward.y, 3);

        Program.Command("move 0 100");
        Assert.Equal(MathF.Sin(80f * MathF.PI / 180f), Find("Camera").transform.forward.y, 3);
        Program.Command("move 0 -300");
        Assert.Equal(-MathF.Sin(80f * MathF.PI / 180f), Find("Camera").transform.forward.y, 3);
    }

    [Fact]
    public void CountdownStopsAtZeroAndShowsFinalScore()
    {
        Program.Start("Game");
        Program.Command("wait 2");
        Assert.Equal("58", Text("Countdown"));
        Assert.Equal("", Text("FinalScore"));

        Program.Command("wait 59");
        Assert.Equal("0", Text("Countdown"));
        Assert.Equal("最終分數：0", Text("FinalScore"));
    }

    [Fact]
    public void ButtonLoadsItsScene()
    {
        Program.Start("Menu");
        Program.Command("click");
        Assert.Contains(Engine.objects, o => o.name == "Camera");
    }

    [Fact]
    public void ButtonWithUnknownSceneKeepsTheScene()
    {
        Program.Start("Menu");
        Find("StartButton").GetComponent<Scene_Manager>().sceneName = "Nowhere";
        Assert.Contains("not been added to the build settings", Output(() => Program.Command("click")));
        Assert.Contains(Engine.objects, o => o.name == "StartButton");
    }
}
