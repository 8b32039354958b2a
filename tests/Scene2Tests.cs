/*
 * Checks InsideBuilding's timed load into Scene2 and Scene2's bridge by scene names, Animator
 * triggers, spawned root objects and the gizmo text printed by the Gizmos stub.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>InsideBuilding and Scene2: the timed scene change and the bridge.</summary>
public class Scene2Tests
{
    [Fact]
    public void KomikonPlaysAndScene2LoadsAfterFourAndAHalfSeconds()
    {
        Load("InsideBuilding");
        Assert.Contains("Play", Find("Komikon").GetComponent<Animator>().setTriggers);
        // The scene is still InsideBuilding at 4.4 seconds and Scene2 by 4.6.
        Wait(4.4f);
        Assert.Equal("InsideBuilding", ActiveScene);
        Wait(0.2f);
        Assert.Equal("Scene2", ActiveScene);
    }

    [Fact]
    public void BridgeGroundComesAheadUnderTheSadMaskExceptWhereGroundIs()
    {
        Load("Scene2");
        Wait(0.2f);
        Assert.Empty(Roots("Path(Clone)"));
        Press(KeyCode.Q);
        Wait(0.5f);
        // Of the slots ahead, only x = 1.5 and 4.5 get a path, on layer 8, while the gizmos draw
        // three boxes at y = -3.5.
        Assert.Equal(new[] { 1.5, 4.5 }, Roots("Path(Clone)").Select(path => Math.Round(path.transform.position.x, 2)).OrderBy(x => x));
        Assert.All(Roots("Path(Clone)"), path => Assert.Equal(8, path.layer));

        string gizmos = Log(Engine.DrawGizmos);
        Assert.Equal(3, gizmos.Split("wire cube").Length - 1);
        Assert.Contains("(1.50, -3.50, 0.00)", gizmos);
        Assert.Contains("(3.00, -3.50, 0.00)", gizmos);
        Assert.Contains("(4.50, -3.50, 0.00)", gizmos);
    }
}
