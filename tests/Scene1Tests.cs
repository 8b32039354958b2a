/*
 * Checks Scene1 by object state: the children under Head, Body and PathSpawner, ChangeMask's
 * static mood flags, Animator triggers, player position, the active scene and logged text.
 * Positions are rounded to two places so that float drift does not break equality.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>Scene1: masks, paths, the rock, teleport and time jump, the door and the tutorial.</summary>
public class Scene1Tests
{
    [Fact]
    public void QCyclesMasksAndCostumesAndTheMoodFollowsEachMaskName()
    {
        Load("Scene1");
        Transform head = Find("Head").transform;
        Transform body = Find("Body").transform;
        AssertWorn(head, body, "HappyMask(Clone)", "HappyCostume(Clone)", (true, false, false));
        Press(KeyCode.Q);
        AssertWorn(head, body, "SadMask(Clone)", "SadCostume(Clone)", (false, true, false));
        Press(KeyCode.Q);
        AssertWorn(head, body, "AngryMask(Clone)", null, (false, false, true));
        Press(KeyCode.Q);
        AssertWorn(head, body, "HappyMask(Clone)", "HappyCostume(Clone)", (true, false, false));

        // The second mask is replaced with a prefab that has no MaskData. The next Q still puts it
        // on with the sad costume, but logs a warning and leaves the mood flags at their earlier
        // happy values.
        Find("Player").GetComponent<ChangeMask>().maskPrefabs[1] = Engine.CreatePrefab("PlainMask");
        string log = Log(() => Press(KeyCode.Q));
        Assert.Contains("belum dipasang script MaskData", log);
        AssertWorn(head, body, "PlainMask(Clone)", "SadCostume(Clone)", (true, false, false));
    }

    /// <summary>
    /// Each slot must hold exactly the named child and nothing else; a null costume means Body must
    /// be empty. The mood is compared as ChangeMask's three static flags, in happy, sad, angry
    /// order.
    /// </summary>
    static void AssertWorn(Transform head, Transform body, string mask, string costume, (bool, bool, bool) mood)
    {
        Assert.Equal(new[] { mask }, Enumerable.Range(0, head.childCount).Select(i => head.GetChild(i).gameObject.name));
        Assert.Equal(costume == null ? new string[0] : new[] { costume }, Enumerable.Range(0, body.childCount).Select(i => body.GetChild(i).gameObject.name));
        Assert.Equal(mood, (ChangeMask.isHappy, ChangeMask.isSad, ChangeMask.isAngry));
    }

    [Fact]
    public void SadMaskFillsTheFourSlotsAheadOnceOnTheSideLastFaced()
    {
        Load("Scene1");
        Transform spawner = Find("PathSpawner").transform;
        Wait(0.2f);
        Assert.Equal(0, spawner.childCount);
        // The happy mask spawns nothing. With the sad mask, four paths appear 1.5 apart on the
        // right, since no left input has been given.
        Press(KeyCode.Q);
        Wait(0.5f);
        Assert.Equal(new[] { 1.5, 3, 4.5, 6 }, SlotsX(spawner));
        // Turning left adds the mirrored four and keeps the first four; no slot is filled twice,
        // or SlotsX would show repeats.
        Input.SetAxisRaw("Horizontal", -1f);
        Wait(0.2f);
        Assert.Equal(new[] { -6, -4.5, -3, -1.5, 1.5, 3, 4.5, 6 }, SlotsX(spawner));
    }

    static double[] SlotsX(Transform spawner)
    {
        return Enumerable.Range(0, spawner.childCount).Select(i => Math.Round(spawner.GetChild(i).position.x, 2)).OrderBy(x => x).ToArray();
    }

    [Fact]
    public void SpawnedPathRisesFromTwoBelowItsSlotAndIsGoneAfterFourSeconds()
    {
        Load("Scene1");
        Press(KeyCode.Q);
        Transform path = Find("PathSpawner").transform.GetChild(0);
        // One frame after spawning, the path sits just above -5.5, two below its -3.5 slot, and it
        // rests exactly at -3.5 by 1.5 seconds.
        Engine.RunFrames(1);
        Assert.InRange(path.position.y, -5.5f, -5.2f);
        Wait(1.5f);
        Assert.Equal(-3.5f, path.position.y);
        // The path is still there at about 3.8 seconds and destroyed by about 4.1, after which the
        // path's gameObject compares equal to null.
        Wait(2.3f);
        Assert.False(path.gameObject == null);
        Wait(0.3f);
        Assert.True(path.gameObject == null);
    }

    [Fact]
    public void AngryPunchSetsPunchAtOnceAndBreaksTheRockAfterTheImpactDelay()
    {
        Load("Scene1");
        GameObject rock = Find("Rock");
        Press(KeyCode.Q);
        Press(KeyCode.Q);
        // Two presses of Q reach the angry mask, and the frame run after moving the player to x =
        // 5 puts them beside the rock before Space is pressed.
        Find("Player").transform.position = new Vector3(5f, 0f, 0f);
        Engine.RunFrames(1);
        Press(KeyCode.Space);
        Assert.Contains("Punch", Find("Player").GetComponent<Animator>().setTriggers);
        // The rock must outlast 0.26 seconds and be gone by 0.32, so the impact delay falls
        // between the two.
        Wait(0.26f);
        Assert.False(rock == null);
        Wait(0.06f);
        Assert.True(rock == null);
    }

    [Fact]
    public void RockStaysWhenNotAngryOrAfterMovingAway()
    {
        Load("Scene1");
        GameObject rock = Find("Rock");
        Transform player = Find("Player").transform;
        player.position = new Vector3(5f, 0f, 0f);
        Engine.RunFrames(1);
        Press(KeyCode.Space);
        Wait(0.5f);
        Assert.Empty(Find("Player").GetComponent<Animator>().setTriggers);

        // With the angry mask but back at x = 0, Space neither breaks the rock nor sets Punch, so
        // the punch needs both the mask and the position.
        Press(KeyCode.Q);
        Press(KeyCode.Q);
        player.position = Vector3.zero;
        Engine.RunFrames(1);
        Press(KeyCode.Space);
        Wait(0.5f);
        Assert.False(rock == null);
        Assert.Empty(Find("Player").GetComponent<Animator>().setTriggers);
    }

    [Fact]
    public void ZJumpsToTheTargetAndRReturnsToWhereThePlayerWasThreeSecondsAgo()
    {
        Load("Scene1");
        Transform player = Find("Player").transform;
        Press(KeyCode.Z);
        Assert.Equal("(20.00, 0.00, 0.00)", player.position.ToString());
        player.position = new Vector3(1f, 0f, 0f);
        Wait(2f);
        player.position = new Vector3(2f, 0f, 0f);
        Wait(2f);
        // Three seconds before R, the player stood at x = 1 (set four seconds earlier), not at x =
        // 2 (set two seconds earlier), so R restores 1.
        Press(KeyCode.R);
        Assert.Equal(1f, player.position.x);
    }

    [Fact]
    public void TeleportAndTimeJumpStayPutWithoutHistoryOrTarget()
    {
        Load("Scene1");
        Transform player = Find("Player").transform;
        player.position = new Vector3(2f, 0f, 0f);
        Wait(1f);
        // With only one second recorded, R pressed in the same frame as Z leaves the player at the
        // target, x = 20.
        Press(KeyCode.Z, KeyCode.R);
        Assert.Equal(20f, player.position.x);

        Load("Scene2");
        player = Find("Player").transform;
        player.position = new Vector3(2f, 0f, 0f);
        Wait(1f);
        // Scene2 gives Z no target, so a warning is logged and the player keeps x = 2.
        string log = Log(() => Press(KeyCode.Z));
        Assert.Contains("masih kosong", log);
        Assert.Equal(2f, player.position.x);
    }

    [Fact]
    public void DoorPromptsWhileThePlayerIsInsideAndEEntersTheBuilding()
    {
        Load("Scene1");
        GameObject prompt = Find("Prompt");
        Transform player = Find("Player").transform;
        Assert.False(prompt.activeSelf);
        player.position = new Vector3(-6f, 0f, 0f);
        Engine.RunFrames(1);
        Assert.True(prompt.activeSelf);
        Assert.Equal("Tekan [E] untuk masuk", prompt.GetComponent<TextMeshProUGUI>().text);
        player.position = Vector3.zero;
        Engine.RunFrames(1);
        Assert.False(prompt.activeSelf);

        player.position = new Vector3(-6f, 0f, 0f);
        Engine.RunFrames(1);
        // The extra frame after E allows for a load that waits for the next frame, as
        // LoadSceneAsync does.
        Press(KeyCode.E);
        Engine.RunFrames(1);
        Assert.Equal("InsideBuilding", ActiveScene);
    }

    [Fact]
    public void DoorIgnoresEOutsideAndWarnsWithoutASceneName()
    {
        Load("Scene1");
        Press(KeyCode.E);
        Engine.RunFrames(1);
        Assert.Equal("Scene1", ActiveScene);

        // With an empty scene name and the player inside, E reaches the door, but the load is
        // refused with a warning.
        Find("Door").GetComponent<InteractEnterBuilding2D>().sceneName = "";
        Find("Player").transform.position = new Vector3(-6f, 0f, 0f);
        Engine.RunFrames(1);
        string log = Log(() => Press(KeyCode.E));
        Engine.RunFrames(1);
        Assert.Contains("Scene name belum di-set pada Door", log);
        Assert.Equal("Scene1", ActiveScene);
    }

    [Fact]
    public void TutorialTypesEachLineAndAPressShowsItWholeThenMovesOn()
    {
        Load("Scene1");
        GameObject tutorial = Find("Tutorial");
        TextMeshProUGUI text = tutorial.GetComponent<TextMeshProUGUI>();
        string[] lines = tutorial.GetComponent<Dialogue>().lines;
        // A press while a line is typing completes it. A press on a complete line moves to the
        // next line, whose first character appears within that frame; Mouse0 works like Space.
        Wait(0.1f);
        Assert.Equal(lines[0].Substring(0, 2), text.text);
        Press(KeyCode.Space);
        Assert.Equal(lines[0], text.text);
        Press(KeyCode.Mouse0);
        Assert.Equal(lines[1].Substring(0, 1), text.text);
        Press(KeyCode.Space);
        Assert.Equal(lines[1], text.text);
        // The first of these presses opens the third line and the second completes it; the press
        // after the last line hides the tutorial.
        Press(KeyCode.Space);
        Press(KeyCode.Space);
        Assert.Equal(lines[2], text.text);
        Press(KeyCode.Space);
        Assert.False(tutorial.activeSelf);
    }
}
