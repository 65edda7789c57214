/*
 * Exercises the delivery vehicles of the early levels. A FrontLoader clears walls and wood, then
 * passes control to the excavator and later to the fork lifter. A Loader stops at a trigger tagged
 * Destination and tips its trailer, and a Trailer hands its cargo to the crane or to the loader.
 * Each test starts a level with Scene.Start and builds the vehicle and its linked cars with the
 * Scene helpers. It then runs the scene briefly so start-up code executes before triggers are sent
 * or public methods are called. Most hand-overs complete only after a wait, so the Engine.Run
 * lengths between calls matter.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scene;

public class LoaderTests
{
    /// <summary>
    /// Shared collider named and tagged Destination; Loader and Trailer both receive it through
    /// OnTriggerEnter.
    /// </summary>
    static Collider Destination() => Trigger("Destination", "Destination");

    /// <summary>
    /// Builds a controllable front loader with its linked excavator and fork lifter, plus a
    /// free-look camera for the target checks. It also adds the requested number of walls tagged
    /// PickAble, which the loader counts into totalObject once the scene runs.
    /// </summary>
    static FrontLoader NewFrontLoader(int walls)
    {
        var f = Car("FrontLoader", control: true).Add<FrontLoader>();
        (f.frontAngleMin, f.handAngleMax) = (-30, 45);
        // One object serves as both prefabs and carries the Debris tag itself, so it is already in
        // the Debris count.
        f.bricksPrefab = f.woodPrefab = Make("Debris", tag: "Debris");
        f.excvator = Car("Excavator");
        f.forkLifter = Car("ForkLifter");
        // SwitchToForkLifter reads totalObjects from this PalletJack, so the component must exist
        // before the hand-over.
        f.forkLifter.AddComponent<PalletJack>();
        Make("FreeCam").AddComponent<FreeLookCam>();
        for (int i = 0; i < walls; i++)
            Make("Wall", tag: "PickAble");
        return f;
    }

    [Fact]
    public void FrontLoaderBreaksWallsAndWoodThenHandsOver()
    {
        var level = Scene.Start(5);
        var f = NewFrontLoader(6);
        // The short run lets start-up code count the six walls before totalObject is read.
        Engine.Run(0.1f);
        Assert.Equal(6, f.totalObject);
        f.DestroyWalls(f.objects[0]);
        f.DestroyWalls(f.objects[1]);
        // One tagged prefab plus one debris object per destroyed wall: 1 + 2 = 3.
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Debris").Length);
        Assert.Equal("Break wood in order to clear the place", level.Story);
        Engine.Run(2.6f);
        Shown(f.woodParts);
        for (int i = 2; i < 6; i++)
            f.DestroyWalls(f.objects[i]);
        f.DestroyWood(Make("Wood"));
        // The counter drops once per destroyed object: 6 minus 6 walls minus 1 wood gives -1. The
        // second wood then moves the story on.
        Assert.Equal(-1, f.totalObject);
        f.DestroyWood(Make("Wood"));
        Assert.Equal("Load Loader with stones", level.Story);
        Engine.Run(2.1f);
        // After 2.1 s the control, the UI and the free-look target all belong to the excavator,
        // and the front loader is released.
        Assert.True(f.excvator.Controls() && f.excvatorControls.activeSelf && f.stones.activeSelf);
        Assert.False(f.gameObject.Controls() || f.frontLoaderControls.activeSelf);
        Assert.Same(f.excvator.transform, Object.FindObjectOfType<FreeLookCam>().Target);

        // The pallet jack counts these two PickAble slabs on hand-over, giving totalObjects 2.
        Make("Slab", tag: "PickAble");
        Make("Slab", tag: "PickAble");
        f.SwitchToForkLifter();
        Assert.Equal(2, f.forkLifter.GetComponent<PalletJack>().totalObjects);
        // The blink overlay shows at once; the fork lifter takes control only after the 2.6 s
        // wait.
        Shown(level.Blink);
        Engine.Run(2.6f);
        Assert.True(f.forkLifter.Controls() && f.forkLifter.transform.GetChild(0).gameObject.activeSelf);
        Shown(f.forkLifterControls, f.deactiveObjects);
        Assert.Same(f.forkLifter.transform, Object.FindObjectOfType<FreeLookCam>().Target);
        Assert.StartsWith("Remove Slables", level.Story);
    }

    [Fact]
    public void FrontLoaderButtonsCycleAndLevelEightStartsAtSite()
    {
        // Level 8 moves the front loader to level8Position on start, checked here as (7,0,7).
        Scene.Start(8);
        var f = NewFrontLoader(2);
        f.level8Position.SetPositionAndTurn(7, 0, 7, 45);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(7, 0, 7), f.transform.position);
        Assert.Equal(2, f.totalObject);
        // The buttons cycle Load, Unload, Normal; each press shows the next button and hides its
        // own, and each pose settles within about 2 s.
        f.LoadFront();
        Shown(f.btnUnload);
        Hidden(f.btnLoad);
        Engine.Run(2.1f);
        // The front reaches frontAngleMin: -30 degrees wraps to 360 - 30 = 330.
        Assert.Equal(330, f.front.transform.localEulerAngles.x, 0.01);
        f.UnloadFront();
        Shown(f.btnNormal);
        Hidden(f.btnUnload);
        Engine.Run(2.1f);
        Assert.Equal(45, f.hand.transform.localEulerAngles.z, 0.01);
        f.Normal();
        Shown(f.btnLoad);
        Hidden(f.btnNormal);
        Engine.Run(2.1f);
        // Normal returns both parts to zero, so the sum of their Euler angles is the zero vector.
        Assert.Equal(Vector3.zero, f.front.transform.localEulerAngles + f.hand.transform.localEulerAngles);
    }

    /// <summary>
    /// Loader with the two cars it hands over to: the mobile crane on arrival in level 1, and the
    /// excavator after unloading.
    /// </summary>
    static Loader NewLoader()
    {
        var l = Car("Loader", control: true).Add<Loader>();
        l.mobileCrane = Car("MobileCrane");
        l.excvator = Car("Excavator");
        return l;
    }

    [Fact]
    public void LoaderStopsAtDestinationAndUnloads()
    {
        var level = Scene.Start(1);
        var l = NewLoader();
        Engine.Run(0.1f);
        // Level 1 shows the pillar cargo on start; the level 3 test expects it hidden.
        Shown(l.level1Pillars);
        l.SendMessage("OnTriggerEnter", Destination());
        // A drag of 200 brakes the loader on arrival, and player control is removed at once.
        Assert.Equal(200, l.GetComponent<Rigidbody>().drag);
        Assert.False(l.gameObject.Controls());
        Assert.Equal("100", level.Text);
        // After 1.6 s the control, the camera anchor and the UI move to the mobile crane.
        Engine.Run(1.6f);
        Assert.True(l.mobileCrane.Controls() && l.activatedObjects.activeSelf && l.mobileCraneControls.activeSelf);
        Assert.Same(l.mobileCrane.transform, level.Anchor);
        Assert.StartsWith("Pick pillars", level.Story);

        // The trailer tips to 311.477 (a -48.523 degree tilt wrapped into 0–360) and the door
        // opens to 113 within about 3 s. The trailer is back at 0 by 7.7 s.
        l.UnloadLoader();
        Engine.Run(3.1f);
        Assert.Equal(311.477, l.trailer.transform.localEulerAngles.x, 0.01);
        Assert.Equal(113, l.trailerDoor.transform.localEulerAngles.z, 0.01);
        Engine.Run(4.6f);
        Assert.Equal(0, l.trailer.transform.localEulerAngles.x, 0.01);
        // Once the trailer is lowered, a blink starts the excavator hand-over, which completes 2.6
        // s later and hides the loader.
        Shown(level.Blink);
        Engine.Run(2.6f);
        Assert.Same(l.excvator.transform, level.Anchor);
        Assert.True(l.excvator.Controls() && l.excvatorControls.activeSelf);
        Assert.Equal("Load gravel into Mixture", level.Story);
        Hidden(l.gameObject);
    }

    [Fact]
    public void LoaderOutsideLevelOneOnlyStopsAndTipsWhilePaused()
    {
        var level = Scene.Start(3);
        var l = NewLoader();
        Engine.Run(0.1f);
        Hidden(l.level1Pillars);
        l.SendMessage("OnTriggerEnter", Destination());
        Assert.False(l.gameObject.Controls());
        Assert.Equal("0%", level.Text);
        // Even with timeScale at 0 the trailer reaches the same tilt, but outside level 1 the door
        // stays at 0.
        Time.timeScale = 0;
        l.UnloadLoader();
        Engine.Run(3.1f);
        Assert.Equal(311.477, l.trailer.transform.localEulerAngles.x, 0.01);
        Assert.Equal(0, l.trailerDoor.transform.localEulerAngles.z, 0.01);
        Time.timeScale = 1;
        // Outside level 1 no hand-over follows: after 10 s the loader is still shown and no blink
        // appears.
        Engine.Run(10);
        Shown(l.gameObject);
        Hidden(level.Blink);
    }

    [Fact]
    public void TrailerDeliversSheetsToTheMobileCrane()
    {
        var level = Scene.Start(2);
        // The trailer hides driveControls on arrival, so the mission needs one assigned.
        level.Mission.driveControls = Make("DriveControls");
        var t = Car("Trailer", control: true).Add<Trailer>();
        Engine.Run(0.1f);
        Shown(t.level2Sheets);
        t.SendMessage("OnTriggerEnter", Destination());
        Assert.False(t.gameObject.Controls() || level.Mission.driveControls.activeSelf);
        Assert.Equal("100", level.Text);
        Engine.Run(1.6f);
        Assert.StartsWith("Pick sheets", level.Story);
        // After 1.6 s the camera anchors on camTarget, the crane controls come up, and both the
        // sheets and the trailer are hidden.
        Assert.Same(t.camTarget.transform, level.Anchor);
        Shown(t.activatedObjects, t.cranControls);
        Hidden(t.level2Sheets, t.gameObject);
    }

    [Fact]
    public void TrailerDeliversFireMachinesToTheLoaderInLevelFour()
    {
        var level = Scene.Start(4);
        var t = Car("Trailer", control: true).Add<Trailer>();
        t.loader = Car("Loader");
        var counter = Make("Counter").AddComponent<Counter>();
        // The third position starts inactive; the trailer's arrival in level 4 activates it.
        counter.positions = new[] { Make("P0"), Make("P1"), Make("P2", active: false) };
        Engine.Run(0.1f);
        Shown(t.fireMachines);
        t.SendMessage("OnTriggerEnter", Destination());
        Assert.Equal("100", level.Text);
        Engine.Run(1.6f);
        Assert.Same(t.loader.transform, level.Anchor);
        Assert.True(t.loader.Controls() && counter.positions[2].activeSelf && t.unloading.activeSelf);
        // Unity's overloaded == makes a destroyed component compare equal to null, so this shows
        // the trailer was destroyed.
        Assert.True(t == null);
    }
}
