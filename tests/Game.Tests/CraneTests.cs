/*
 * Tests the mobile and tower crane scripts, and the touch-stick script that feeds them, by setting
 * their public state fields, running simulated time and checking angles, positions and rope scale
 * against the limits the builders set. MobileCrane and TowerCrane are public and static because
 * HookTests reuses them. A nonzero state field acts as a held input: the part keeps moving each
 * frame until the field is set back to zero or a limit stops it.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class CraneTests
{
    /// <summary>
    /// Sets the body and boom limits to 20 and 10 degrees either way, turns both extension parts
    /// -90 about y, starts extendPart1 at x -0.08, and hangs followPoint under lBow at (0, -3, 5)
    /// for the hook to follow.
    /// </summary>
    public static MobileTowerCrane MobileCrane()
    {
        var c = Car("MobileCrane").Add<MobileTowerCrane>();
        (c.minBody, c.maxBody, c.minLBow, c.maxLBow) = (-20, 20, -10, 10);
        foreach (var part in new[] { c.extendPart1, c.extendPart2 })
            part.transform.localEulerAngles = new Vector3(0, -90, 0);
        c.extendPart1.transform.localPosition = new Vector3(-0.08f, 0, 0);
        c.followPoint.parent = c.lBow;
        c.followPoint.localPosition = new Vector3(0, -3, 5);
        c.audioSource = c.GetComponent<AudioSource>();
        return c;
    }

    [Fact]
    public void MobileCraneMovesWithinLimits()
    {
        var level = Scene.Start(3);
        var c = MobileCrane();
        // The rope starts tilted 20 degrees about x; after one frame only its 90-degree yaw is
        // expected to remain.
        c.rope.transform.rotation = Quaternion.Euler(20, 90, 0);
        Engine.Run(0.1f);
        Shown(c.operatingControls);
        Assert.Equal(new Vector3(0, 90, 0).ToString(), c.rope.transform.rotation.eulerAngles.ToString());

        // Two seconds of StateBody 1 must reach the 20-degree maximum and stop there; the 0.4
        // range allows a small overshoot.
        c.StateBody = 1;
        Engine.Run(2);
        Assert.True(c.audioSource.enabled);
        Assert.InRange(c.body.localEulerAngles.y, 20, 20.4);
        c.StateBody = 0;
        Engine.Run(0.1f);
        Assert.False(c.audioSource.enabled);
        // With the body still, the hook should sit on followPoint in position and rotation; the
        // vector strings use two decimals, so tiny float differences do not fail the check.
        Assert.Equal(c.followPoint.position.ToString(), c.hook.transform.position.ToString());
        Assert.Equal(c.followPoint.rotation.eulerAngles.ToString(), c.hook.transform.eulerAngles.ToString());

        // Half a second each way moves extendPart1 from -0.08 up to between 0 and 0.021 and then
        // back to between -0.101 and -0.0808.
        c.StateExtexShrink = 1;
        Engine.Run(0.5f);
        Assert.InRange(c.extendPart1.transform.localPosition.x, 0, 0.021);
        c.StateExtexShrink = -1;
        Engine.Run(0.5f);
        Assert.InRange(c.extendPart1.transform.localPosition.x, -0.101, -0.0808);
        c.StateExtexShrink = 0;

        // Three seconds of DownUpStat -1 leave the rope's y scale near 0.0165, and three seconds
        // of 1 bring it down to about 0.0056.
        c.DownUpStat = -1;
        Engine.Run(3);
        Assert.InRange(c.rope.transform.localScale.y, 0.01652665, 0.0167);
        c.DownUpStat = 1;
        Engine.Run(3);
        Assert.InRange(c.rope.transform.localScale.y, 0.0055, 0.005611429);

        // Touching a Destroyer trigger is expected to show the manager's game-over panel.
        c.SendMessage("OnTriggerEnter", Trigger("Destroyer"));
        Shown(level.Manager.gameOverPanel);
    }

    /// <summary>
    /// Builds a tower crane with a 45-degree turn limit either way; scrollPart hangs under
    /// rotatPart 50 units out along z, hookPosition hangs under scrollPart, and basePoint sits at
    /// (1, 2, 3) so the test can see base1 moved onto it.
    /// </summary>
    public static CranController TowerCrane()
    {
        var c = Make("TowerCrane").Add<CranController>();
        c.audioSource = c.gameObject.AddComponent<AudioSource>();
        (c.minRotatePart, c.maxRotatePart) = (-45, 45);
        c.scrollPart.parent = c.rotatPart;
        c.scrollPart.localPosition = new Vector3(0, 0, 50);
        c.hookPosition.parent = c.scrollPart;
        c.basePoint.position = new Vector3(1, 2, 3);
        return c;
    }

    [Fact]
    public void TowerCraneTurnsRunsTrolleyAndWindsRope()
    {
        Scene.Start(3);
        var c = TowerCrane();
        Engine.Run(0.1f);
        Shown(c.controls);
        c.StateRotatPart = 1;
        c.StateScroll = 1;
        // Three seconds of turning hit the 45-degree limit and run scrollPart from z 50 to about
        // 55.9; the 11-second run back ends between 3.89 and 4.
        Engine.Run(3);
        Assert.True(c.audioSource.enabled);
        Assert.InRange(c.rotatPart.localEulerAngles.y, 45, 45.4);
        Assert.InRange(c.scrollPart.localPosition.z, 55.86, 55.97);
        Assert.Equal(c.hookPosition.position, c.hook.transform.position);
        Assert.Equal(new Vector3(1, 2, 3), c.base1.transform.position);
        c.StateScroll = -1;
        Engine.Run(11);
        Assert.InRange(c.scrollPart.localPosition.z, 3.89, 4);
        c.StateRotatPart = c.StateScroll = 0;

        // Four seconds of Down leave the rope's y scale between 0.05 and 0.1, and five seconds of
        // Up raise it to about 10.6.
        c.DownPointerDown();
        Engine.Run(4);
        Assert.InRange(c.rope.transform.localScale.y, 0.05, 0.1);
        c.DownPointerUp();
        Engine.Run(0.1f);
        Assert.False(c.audioSource.enabled);
        c.UpPointerDown();
        Engine.Run(5);
        c.UpPointerUp();
        Assert.InRange(c.rope.transform.localScale.y, 10.6, 10.67);
    }

    /// <summary>
    /// In level 2 both control panels hide, and with stop set neither crane turns even at state 1:
    /// both angles and the sum of the two positions are expected to be zero, and the mobile crane's
    /// audio stays off.
    /// </summary>
    [Fact]
    public void CranesHideControlsInLevelTwoHoldWhenStoppedAndStopAtTheTrolleyLimit()
    {
        Scene.Start(2);
        var c = TowerCrane();
        var m = MobileCrane();
        c.controls.SetActive(true);
        m.operatingControls.SetActive(true);
        (c.stop, c.StateRotatPart, m.stop, m.StateBody) = (true, 1, true, 1);
        Engine.Run(0.1f);
        Hidden(c.controls, m.operatingControls);
        Assert.Equal(0, c.rotatPart.localEulerAngles.y + m.body.localEulerAngles.y);
        Assert.Equal(Vector3.zero, c.base1.transform.position + m.hook.transform.position);
        Assert.False(m.audioSource.enabled);
        c.stop = false;
        // Starting at z 56 with StateScroll 1, scrollPart does not move further; after 0.1 seconds
        // of Down the rope's y scale reads 8.75.
        c.scrollPart.localPosition = new Vector3(0, 0, 56);
        c.StateScroll = 1;
        c.DownPointerDown();
        Engine.Run(0.1f);
        Assert.Equal(56, c.scrollPart.localPosition.z);
        Assert.Equal(8.75, c.rope.transform.localScale.y, 0.001);
    }

    /// <summary>
    /// Sets the eight ControlFreak2 axes and runs one Update: values of 1 or -1 come through as
    /// states of 1 or -1, while the two 0.9-magnitude values leave the mobile crane's StateBody and
    /// DownUpStat at 0.
    /// </summary>
    [Fact]
    public void TouchSticksSetCraneAndCannonStatesAtFullDeflection()
    {
        Scene.Start(3);
        var freak = Make("Freak").AddComponent<FreakManager>();
        freak.Crane = Make("Crane").AddComponent<CranController>();
        freak.mobilerTowerCrane = Make("Mobile").AddComponent<MobileTowerCrane>();
        freak.fireBrigade = Make("Fire").AddComponent<FireBrigade>();
        var axes = new[] { "SCranRotateHor", "SCranRotateVer", "MobilerCranRH", "MobilerCraneRV", "MobilerCraneLH", "MobilerCraneLV", "FireHorizantal", "FireVertical" };
        var values = new[] { 1, -1, 0.9f, 1, -1, -0.9f, 1, -1 };
        for (int i = 0; i < axes.Length; i++)
            ControlFreak2.CF2Input.SetAxis(axes[i], values[i]);
        freak.SendMessage("Update");
        Assert.Equal((1, -1), (freak.Crane.StateRotatPart, freak.Crane.StateScroll));
        var m = freak.mobilerTowerCrane;
        Assert.Equal((0, 1, -1, 0), (m.StateBody, m.StateLBow, m.StateExtexShrink, m.DownUpStat));
        Assert.Equal((1, -1), (freak.fireBrigade.stateLeftRigh, freak.fireBrigade.stateUpDown));
    }
}
