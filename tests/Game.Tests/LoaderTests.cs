using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scene;

public class LoaderTests
{
    static Collider Destination() => Trigger("Destination", "Destination");

    static FrontLoader NewFrontLoader(int walls)
    {
        var f = Car("FrontLoader", control: true).Add<FrontLoader>();
        (f.frontAngleMin, f.handAngleMax) = (-30, 45);
        f.bricksPrefab = f.woodPrefab = Make("Debris", tag: "Debris");
        f.excvator = Car("Excavator");
        f.forkLifter = Car("ForkLifter");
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
        Engine.Run(0.1f);
        Assert.Equal(6, f.totalObject);
        f.DestroyWalls(f.objects[0]);
        f.DestroyWalls(f.objects[1]);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Debris").Length);
        Assert.Equal("Break wood in order to clear the place", level.Story);
        Engine.Run(2.6f);
        Assert.True(f.woodParts.activeSelf);
        for (int i = 2; i < 6; i++)
            f.DestroyWalls(f.objects[i]);
        f.DestroyWood(Make("Wood"));
        Assert.Equal(-1, f.totalObject);
        f.DestroyWood(Make("Wood"));
        Assert.Equal("Load Loader with stones", level.Story);
        Engine.Run(2.1f);
        Assert.True(f.excvator.Controls() && f.excvatorControls.activeSelf && f.stones.activeSelf);
        Assert.False(f.gameObject.Controls() || f.frontLoaderControls.activeSelf);
        Assert.Same(f.excvator.transform, Object.FindObjectOfType<FreeLookCam>().Target);

        Make("Slab", tag: "PickAble");
        Make("Slab", tag: "PickAble");
        f.SwitchToForkLifter();
        Assert.Equal(2, f.forkLifter.GetComponent<PalletJack>().totalObjects);
        Assert.True(level.Manager.blinkingScreen.activeSelf);
        Engine.Run(2.6f);
        Assert.True(f.forkLifter.Controls() && f.forkLifter.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(f.forkLifterControls.activeSelf && f.deactiveObjects.activeSelf);
        Assert.Same(f.forkLifter.transform, Object.FindObjectOfType<FreeLookCam>().Target);
        Assert.StartsWith("Remove Slables", level.Story);
    }

    [Fact]
    public void FrontLoaderButtonsCycleAndLevelEightStartsAtSite()
    {
        Scene.Start(8);
        var f = NewFrontLoader(2);
        f.level8Position.SetPositionAndTurn(7, 0, 7, 45);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(7, 0, 7), f.transform.position);
        Assert.Equal(2, f.totalObject);
        f.LoadFront();
        Assert.True(f.btnUnload.activeSelf);
        Assert.False(f.btnLoad.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(330, f.front.transform.localEulerAngles.x, 0.01);
        f.UnloadFront();
        Assert.True(f.btnNormal.activeSelf);
        Assert.False(f.btnUnload.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(45, f.hand.transform.localEulerAngles.z, 0.01);
        f.Normal();
        Assert.True(f.btnLoad.activeSelf);
        Assert.False(f.btnNormal.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(Vector3.zero, f.front.transform.localEulerAngles + f.hand.transform.localEulerAngles);

        Scene.Start(6);
        f = NewFrontLoader(2);
        Engine.Run(0.1f);
        Assert.Equal(0, f.totalObject);
    }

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
        Assert.True(l.level1Pillars.activeSelf);
        var destination = Destination();
        l.SendMessage("OnTriggerEnter", destination);
        Assert.Equal(200, l.GetComponent<Rigidbody>().drag);
        Assert.False(l.gameObject.Controls());
        Assert.Equal("100", level.Text);
        Engine.Run(1.6f);
        Assert.True(destination == null);
        Assert.True(l.mobileCrane.Controls() && l.activatedObjects.activeSelf && l.mobileCraneControls.activeSelf);
        Assert.False(l.level1Pillars.activeSelf);
        Assert.Same(l.mobileCrane.transform, level.Camera.Anchor);
        Assert.StartsWith("Pick pillars", level.Story);

        l.UnloadLoader();
        Engine.Run(3.1f);
        Assert.Equal(311.477, l.trailer.transform.localEulerAngles.x, 0.01);
        Assert.Equal(113, l.trailerDoor.transform.localEulerAngles.z, 0.01);
        Engine.Run(4.6f);
        Assert.Equal(0, l.trailer.transform.localEulerAngles.x, 0.01);
        Assert.Equal(0, l.trailerDoor.transform.localEulerAngles.z, 0.01);
        Assert.True(level.Manager.blinkingScreen.activeSelf);
        Engine.Run(2.6f);
        Assert.Same(l.excvator.transform, level.Camera.Anchor);
        Assert.True(l.excvator.Controls() && l.excvatorControls.activeSelf);
        Assert.Equal("Load gravel into Mixture", level.Story);
        Assert.False(l.gameObject.activeSelf);
    }

    [Fact]
    public void LoaderOutsideLevelOneOnlyStopsAndTipsWhilePaused()
    {
        var level = Scene.Start(3);
        var l = NewLoader();
        Engine.Run(0.1f);
        Assert.False(l.level1Pillars.activeSelf);
        l.SendMessage("OnTriggerEnter", Destination());
        Assert.False(l.gameObject.Controls());
        Assert.Equal("0%", level.Text);
        Time.timeScale = 0;
        l.UnloadLoader();
        Engine.Run(3.1f);
        Assert.Equal(311.477, l.trailer.transform.localEulerAngles.x, 0.01);
        Assert.Equal(0, l.trailerDoor.transform.localEulerAngles.z, 0.01);
        Time.timeScale = 1;
        Engine.Run(10);
        Assert.True(l.gameObject.activeSelf);
        Assert.False(level.Manager.blinkingScreen.activeSelf);
    }

    [Fact]
    public void TrailerDeliversSheetsToTheMobileCrane()
    {
        var level = Scene.Start(2);
        level.Mission.driveControls = Make("DriveControls");
        var t = Car("Trailer", control: true).Add<Trailer>();
        Engine.Run(0.1f);
        Assert.True(t.level2Sheets.activeSelf);
        Assert.False(t.fireMachines.activeSelf);
        t.SendMessage("OnTriggerEnter", Destination());
        Assert.Equal(200, t.GetComponent<Rigidbody>().drag);
        Assert.False(t.gameObject.Controls() || level.Mission.driveControls.activeSelf);
        Assert.Equal("100", level.Text);
        Engine.Run(1.6f);
        Assert.StartsWith("Pick sheets", level.Story);
        Assert.Same(t.camTarget.transform, level.Camera.Anchor);
        Assert.True(t.activatedObjects.activeSelf && t.cranControls.activeSelf);
        Assert.False(t.level2Sheets.activeSelf || t.gameObject.activeSelf);
    }

    [Fact]
    public void TrailerDeliversFireMachinesToTheLoaderInLevelFour()
    {
        var level = Scene.Start(4);
        var t = Car("Trailer", control: true).Add<Trailer>();
        t.loader = Car("Loader");
        var counter = Make("Counter").AddComponent<Counter>();
        counter.positions = new[] { Make("P0"), Make("P1"), Make("P2", active: false) };
        Engine.Run(0.1f);
        Assert.True(t.fireMachines.activeSelf);
        t.SendMessage("OnTriggerEnter", Destination());
        Assert.Equal("100", level.Text);
        Engine.Run(1.6f);
        Assert.Same(t.loader.transform, level.Camera.Anchor);
        Assert.True(t.loader.Controls() && counter.positions[2].activeSelf && t.unloading.activeSelf);
        Assert.True(t == null);
    }
}
