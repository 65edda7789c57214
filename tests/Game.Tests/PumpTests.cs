/*
 * Checks two filling mechanisms. PumpFiller unfolds its arm in three timed stages and turns its
 * base while pointer buttons are held. PlacingObjects moves a group's parts onto their positions
 * one by one and then brings the crane to the next group. The level decides the outcome: level 5
 * completes after three MissionDone calls, level 3 hides the pump controls, and level 9 brings the
 * pump in after a delay. Among the levels tested, 10 and 12 advance to the next group, and only 12
 * moves the crane.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class PumpTests
{
    [Fact]
    public void PumpUnfoldsTurnsAndCompletesOnThirdDelivery()
    {
        var level = Scene.Start(5);
        var p = Make("Pump").Add<PumpFiller>();
        var button = Make("FillButton");
        Engine.Run(0.1f);
        Shown(p.controlsParent);
        // StartFilling hides the pressed button, then unfolds part6, part5 and part4 about 5 s
        // apart. 306 is -54 wrapped; the later parts end at 198.719 and 204.719.
        p.StartFilling(button);
        Hidden(button);
        Engine.Run(5.1f);
        Assert.Equal(306, p.part6.transform.localEulerAngles.z, 0.01);
        Engine.Run(5);
        Assert.Equal(198.719, p.part5.transform.localEulerAngles.z, 0.01);
        Engine.Run(5);
        Assert.Equal(204.719, p.part4.transform.localEulerAngles.z, 0.01);
        Shown(p.controls, p.fillingParticles);

        // Holding left turns the base 10 degrees in one second; the next second of right and
        // release leaves it at 5, a net 5 back.
        p.DownPointerLeft();
        Engine.Run(1);
        Assert.Equal(10, p.basePart.transform.localEulerAngles.y, 0.01);
        p.DownPointerRight();
        Engine.Run(0.5f);
        p.UpPointerRight();
        p.UpPointerLeft();
        Engine.Run(0.5f);
        Assert.Equal(5, p.basePart.transform.localEulerAngles.y, 0.01);

        // The third MissionDone completes the level; two are not enough.
        p.MissionDone();
        p.MissionDone();
        Assert.False(level.Complete);
        p.MissionDone();
        Assert.True(level.Complete);
    }

    [Fact]
    public void PumpControlsHiddenInLevelThreeAndBroughtInLevelNine()
    {
        Scene.Start(3);
        var p = Make("Pump").Add<PumpFiller>();
        // Level 3 hides the controls even when they start active.
        p.controlsParent.SetActive(true);
        Engine.Run(12);
        Hidden(p.controlsParent);

        var level = Scene.Start(9);
        p = Make("Pump").Add<PumpFiller>();
        // Level 9 blinks after about 10 s, then anchors the camera on part2 1.5 s later with the
        // controls and the mission panel shown.
        Engine.Run(10.1f);
        Shown(level.Blink);
        Engine.Run(1.5f);
        Assert.Same(p.part2.transform, level.Anchor);
        Assert.Equal("Press button to operate filling machinary", level.Story);
        Shown(p.controlsParent, level.Mission.missionPanel);
    }

    static PlacingObjects Placer(int placing)
    {
        var p = Make("Placer").Add<PlacingObjects>();
        p.placing = placing;
        // Four groups, with the last one inactive. Both parts are created under the group at index
        // placing, so Placer(2) places group 2 and moves on to group 3.
        p.placingParents = new[] { Make("Group0"), Make("Group1"), Make("Group2"), Make("Group3", active: false) };
        p.placingObjects = new[] { Make("Part0", p.placingParents[placing].transform), Make("Part1", p.placingParents[placing].transform) };
        // Each target gives a part's position and Y rotation: part 0 at (1,0,0) facing 90, part 1
        // at (2,0,0) facing 180.
        p.placingObjectsPositions = new[] { At(1, 0, 0, 90), At(2, 0, 0, 180) };
        p.cranePosition.transform.position = new Vector3(0, 20, 0);
        var hook = Make("Hook").AddComponent<Hook>();
        (hook.positions, hook.isPick) = (new GameObject[0], true);
        return p;
    }

    [Fact]
    public void PlacingMovesPartsInOrderThenTheNextGroupWithTheCrane()
    {
        var level = Scene.Start(12);
        var p = Placer(2);
        Engine.Run(0.1f);
        // Parts move one per second in order: part 0 is placed by 1.1 s while part 1 is still
        // away, and part 1 is placed by 2.1 s.
        p.PlacingNow();
        Engine.Run(1.1f);
        Assert.Equal(new Vector3(1, 0, 0), p.placingObjects[0].transform.position);
        Assert.Equal(90, p.placingObjects[0].transform.eulerAngles.y, 0.01);
        Assert.NotEqual(new Vector3(2, 0, 0), p.placingObjects[1].transform.position);
        Engine.Run(1);
        Assert.Equal(new Vector3(2, 0, 0), p.placingObjects[1].transform.position);
        Assert.Equal(3, p.placing);
        Shown(p.placer, level.Blink);
        Assert.False(Object.FindObjectOfType<Hook>().isPick);
        // 2.5 s after the blink the next group is shown, groups 0 and 2 are hidden, and the crane
        // sits at cranePosition under cranParent.
        Engine.Run(2.5f);
        Assert.Equal("Place next parts", level.Story);
        Shown(p.placingParents[3]);
        Hidden(p.placingParents[0], p.placingParents[2]);
        Assert.Equal(new Vector3(0, 20, 0), p.crane.transform.position);
        Assert.Same(p.cranParent.transform, p.crane.transform.parent);
    }

    [Fact]
    public void PlacingFollowsWithGroupsOnlyInItsLevelsAndUntilTheLast()
    {
        // Level 10 advances placing from 0 to 1 and shows group 1. Level 11 keeps placing, and so
        // does level 13 with placing 3, the last group. None of the three moves the crane.
        foreach (var (number, placing) in new[] { (10, 0), (11, 0), (13, 3) })
        {
            var level = Scene.Start(number);
            var p = Placer(placing);
            Engine.Run(0.1f);
            p.PlacingNow();
            Engine.Run(5);
            Assert.Equal(number == 10 ? 1 : placing, p.placing);
            Assert.Equal(number == 10, p.placer.activeSelf);
            Assert.Equal(number == 10, p.placingParents[1].activeSelf && !p.placingParents[0].activeSelf);
            Assert.Equal(Vector3.zero, p.crane.transform.position);
        }
    }
}
