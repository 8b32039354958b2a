/*
 * Each test loads a scene through the Play helpers, then moves time only with Press, Wait and
 * Engine.RunFrames, and reads the result from object state: the active scene name, TextMeshPro
 * text, Animator triggers, Rigidbody2D body types and RawImage alpha.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>The main menu and the Cutscene scene: dialogue, the crumbling frame and the blinking signal.</summary>
public class CutsceneTests
{
    [Fact]
    public void StartGameLoadsTheCutsceneAndQuitGameEndsPlay()
    {
        Load("MainMenu");
        Find("Menu").GetComponent<MainMenu>().StartGame();
        Assert.Equal("Cutscene", ActiveScene);
        Assert.True(Application.isPlaying);

        Load("MainMenu");
        Find("Menu").GetComponent<MainMenu>().QuitGame();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void DialogueWaitsForEachAnimationThenAdvancesAndFadesIntoScene1()
    {
        Load("Cutscene");
        GameObject box = Find("DialogueBox");
        TextMeshProUGUI speaker = Find("Name").GetComponent<TextMeshProUGUI>();
        TextMeshProUGUI text = Find("Text").GetComponent<TextMeshProUGUI>();
        CutsceneManager cutscene = Find("Cutscene").GetComponent<CutsceneManager>();
        // The Space press before the dialogue starts must not skip anything: the box stays hidden
        // and empty for the first 0.9 seconds and shows by 1.1.
        Press(KeyCode.Space);
        cutscene.OnNextButtonPressed();
        Wait(0.9f);
        Assert.False(box.activeSelf);
        Assert.Equal("", text.text);

        Wait(0.2f);
        Assert.True(box.activeSelf);
        Assert.Equal("Penyiar", speaker.text);
        Assert.Equal(cutscene.segments[0].sentences[0], text.text);
        Assert.Contains("PutarRadio", Find("Radio").GetComponent<Animator>().setTriggers);
        Press(KeyCode.Space);
        Assert.Equal(cutscene.segments[0].sentences[1], text.text);

        cutscene.OnNextButtonPressed();
        Assert.False(box.activeSelf);
        // Space is pressed while the box is hidden between segments to show that it has no effect:
        // after 0.6 seconds the second segment opens on its first sentence, not its second.
        Press(KeyCode.Space);
        Wait(0.6f);
        Assert.Equal("Raka", speaker.text);
        Assert.Equal(cutscene.segments[1].sentences[0], text.text);

        Press(KeyCode.Space);
        Assert.False(box.activeSelf);
        // Half a second into the fade, the image alpha should be near the middle of its range, and
        // the scene should switch by 1.1 seconds after the last Space.
        Wait(0.5f);
        Assert.InRange(Find("Fade").GetComponent<Image>().canvasRenderer.GetAlpha(), 0.3f, 0.7f);
        Wait(0.6f);
        Assert.Equal("Scene1", ActiveScene);
    }

    [Fact]
    public void FrameDropsItsOuterColumnsPairByPairOnceAndKeepsTheMiddle()
    {
        Load("Cutscene");
        Transform frame = Find("Frame").transform;
        List<Rigidbody2D> tiles = Enumerable.Range(0, frame.childCount).Select(i => frame.GetChild(i).GetComponent<Rigidbody2D>()).ToList();
        List<double> columns = tiles.Select(tile => Math.Round(tile.transform.position.x, 2)).Distinct().OrderBy(x => x).ToList();
        Assert.Equal(875, tiles.Count);
        Assert.Equal(35, columns.Count);
        Assert.Equal(-columns[0], columns[34]);
        Assert.All(tiles, tile => Assert.Equal(RigidbodyType2D.Kinematic, tile.bodyType));

        // K followed by a direct TriggerCrumble call still frees only the two outer columns, 2 ×
        // 25 = 50 tiles, so the second trigger must not add another wave.
        Press(KeyCode.K);
        Find("Frame").GetComponent<CrumblingGrid>().TriggerCrumble();
        List<Rigidbody2D> falling = tiles.FindAll(tile => tile.bodyType == RigidbodyType2D.Dynamic);
        Assert.Equal(50, falling.Count);
        Assert.All(falling, tile => Assert.Contains(Math.Round(tile.transform.position.x, 2), new[] { columns[0], columns[34] }));

        // By 1.5 seconds, 600 tiles fall, which is 24 columns of 25 (columns 0–11 and 23–34); the
        // 11 middle columns, 12–22, keep 275 tiles.
        Wait(1.5f);
        falling = tiles.FindAll(tile => tile.bodyType == RigidbodyType2D.Dynamic);
        Assert.Equal(600, falling.Count);
        Assert.All(falling, tile => Assert.True(tile.velocity.y < 0f));
        Assert.All(falling, tile => Assert.InRange(Math.Abs(tile.angularVelocity), 1f, 5f));
        Assert.All(tiles.Except(falling), tile => Assert.InRange(Math.Round(tile.transform.position.x, 2), columns[12], columns[22]));

        // Four seconds later only the 275 middle tiles are still children of the frame, so every
        // fallen tile has been removed.
        Wait(4f);
        Assert.Equal(275, frame.childCount);
    }

    [Fact]
    public void FrameWhoseSlicesDoNotMatchItsGridLogsAndBuildsNothing()
    {
        // The scene is loaded without Load's extra frame, so columns can be changed before the
        // first frame builds the grid.
        Scenes.Register();
        SceneManager.LoadScene("Cutscene");
        Find("Frame").GetComponent<CrumblingGrid>().columns = 34;
        string log = Log(() => Engine.RunFrames(1));
        Assert.Contains("Jumlah Sprite tidak cocok", log);
        Assert.Equal(0, Find("Frame").transform.childCount);
    }

    [Fact]
    public void SignalBlinksBetweenItsLimitsUntilStoppedOnOrOff()
    {
        Load("Cutscene");
        RawImage image = Find("Signal").GetComponent<RawImage>();
        RandomRawImageBlinker blinker = Find("Signal").GetComponent<RandomRawImageBlinker>();
        List<float> alphas = new List<float>();
        // Sampling once a frame for 150 frames should catch the alpha at its 0.1 floor and then
        // later back at full 1.
        for (int i = 0; i < 150; i++)
        {
            Engine.RunFrames(1);
            alphas.Add(image.color.a);
        }
        Assert.All(alphas, alpha => Assert.InRange(alpha, 0.1f, 1f));
        int lowest = alphas.FindIndex(alpha => alpha < 0.11f);
        Assert.True(lowest >= 0);
        Assert.Contains(alphas.Skip(lowest), alpha => alpha > 0.99f);

        // StopBlink(true) settles at full alpha and StopBlink(false) at the 0.1 floor within half
        // a second; StartBlink then lifts the alpha off the floor again.
        blinker.StopBlink(true);
        Wait(0.5f);
        Assert.Equal(1f, image.color.a);
        blinker.StopBlink(false);
        Wait(0.5f);
        Assert.Equal(0.1f, image.color.a);
        blinker.StartBlink();
        Wait(0.1f);
        Assert.True(image.color.a > 0.15f);
    }
}
