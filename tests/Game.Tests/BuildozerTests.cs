using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scene;

public class BuildozerTests
{
    static Buildozer Bulldozer()
    {
        var car = Car("Bulldozer", control: true);
        var b = car.AddComponent<Buildozer>();
        b.front = Make("Front", car.transform);
        b.hand = Make("Hand", b.front.transform);
        b.handAngleMax = 40;
        b.silencerParticles = Make("Exhaust", car.transform, active: false);
        b.loadParticles = b.unloadParticles = Make("Dust", tag: "Dust");
        b.handMesh = Make("HandMesh", b.hand.transform, active: false);
        b.level9Position = At(40, 0, 40).gameObject;
        b.container1 = Make("Container1");
        b.container2 = Make("Container2", active: false);
        b.upcomingSand = Make("UpcomingSand", active: false);
        b.loader = Car("Loader");
        b.freeRegCame = Make("FreeCam");
        b.freeRegCame.AddComponent<FreeLookCam>();
        b.playerCam = Make("PlayerCam", active: false);
        b.playerCam.AddComponent<RCC_Camera>();
        b.buildozerControls = b.buldozerControls = Make("BulldozerControls");
        b.driveControls = Make("DriveControls", active: false);
        b.animatObject = Make("Animat", active: false);
        b.loaderSand = Make("LoaderSand", active: false);
        b.arrows3 = Make("Arrows3", active: false);
        b.level6Arrows = Make("Level6Arrows", active: false);
        b.mixture = Car("Mixture");
        b.mixturePositio = At(10, 0, -10).gameObject;
        b.mixtureControls = Make("MixtureControls", active: false);
        b.activForMixturelevel9 = Make("ForMixture", active: false);
        return b;
    }

    static void Loads(int count)
    {
        for (int i = 0; i < count; i++)
            Make("Sand", tag: "PickAble");
    }

    static void Dump(Buildozer b)
    {
        b.LoadFront(GameObject.FindGameObjectWithTag("PickAble"));
        Engine.Run(2.1f);
        b.UnloadFront();
        Engine.Run(2.1f);
    }

    [Fact]
    public void BulldozerScoopsDumpsAndSwapsContainers()
    {
        var level = Scene.Start(1);
        var b = Bulldozer();
        Loads(4);
        Engine.Run(0.5f);
        Assert.Equal(4, b.totalObjects);
        Assert.Equal(0.9, b.buildozerControls.transform.localScale.x, 0.01);
        Engine.Run(0.6f);
        Assert.Equal(1, b.buildozerControls.transform.localScale.x, 0.001);

        var load = GameObject.FindGameObjectWithTag("PickAble");
        b.LoadFront(load);
        Assert.False(b.gameObject.Controls());
        Assert.True(b.handMesh.activeSelf);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Dust").Length);
        Engine.Run(1.1f);
        Assert.True(load == null);
        Assert.Equal(20, b.front.transform.localEulerAngles.x, 0.01);
        Engine.Run(1);
        Assert.Equal(305, b.hand.transform.localEulerAngles.x, 0.01);
        Assert.True(b.gameObject.Controls());

        b.UnloadFront();
        Assert.Equal(3, b.totalObjects);
        Assert.False(b.gameObject.Controls());
        Engine.Run(2.1f);
        Assert.True(b.gameObject.Controls());
        Assert.False(b.handMesh.activeSelf);
        Assert.Equal("Fill up the area", level.Story);
        Assert.False(b.container1.activeSelf);
        Assert.True(b.container2.activeSelf);

        b.GetComponent<RCC_CarControllerV3>().gasInput = 0.5f;
        Engine.Run(0.1f);
        Assert.True(b.silencerParticles.activeSelf);
        b.GetComponent<RCC_CarControllerV3>().gasInput = 0;
        Engine.Run(0.1f);
        Assert.False(b.silencerParticles.activeSelf);
    }
}
