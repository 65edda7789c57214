/*
 * Tests the Buildozer script through whole scene runs. Each test calls Scene.Start, builds a
 * bulldozer rig with the helpers below, advances simulated time with Engine.Run and then checks
 * counters, scales, angles, which object holds control and what is shown. Bulldozer and Loads are
 * always called after Scene.Start, and the objects exist before the first Engine.Run.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scene;

public class BuildozerTests
{
    /// <summary>
    /// Makes a controllable car carrying Buildozer and fills the fields the script reads: a
    /// 40-degree hand limit, one Dust-tagged object serving as both particle references, camera
    /// components for the two camera objects, and separate Loader and Mixture cars that the
    /// hand-over checks look at.
    /// </summary>
    static Buildozer Bulldozer()
    {
        var b = Car("Bulldozer", control: true).Add<Buildozer>();
        b.handAngleMax = 40;
        b.loadParticles = b.unloadParticles = Make("Dust", tag: "Dust");
        b.container1.SetActive(true);
        b.loader = Car("Loader");
        b.freeRegCame.AddComponent<FreeLookCam>();
        b.playerCam.AddComponent<RCC_Camera>();
        b.buildozerControls.SetActive(true);
        b.mixture = Car("Mixture");
        return b;
    }

    /// <summary>
    /// Makes count PickAble objects; totalObjects is expected to equal this count once a frame has
    /// run.
    /// </summary>
    static void Loads(int count)
    {
        for (int i = 0; i < count; i++)
            Make("Sand", tag: "PickAble");
    }

    /// <summary>
    /// Scoops the first PickAble object and dumps it, waiting 2.1 seconds after each step; the
    /// first test shows a scoop ends by about 2.1 seconds (front done at 1.1, hand at 2.1) and a
    /// dump returns control within 2.1.
    /// </summary>
    static void Dump(Buildozer b)
    {
        b.LoadFront(GameObject.FindGameObjectWithTag("PickAble"));
        Engine.Run(2.1f);
        b.UnloadFront();
        Engine.Run(2.1f);
    }

    /// <summary>
    /// Covers one full cycle: the controls panel grows from 0.9 to exactly 1 and stops, and a scoop
    /// takes control away, spawns dust, and ends with the front at 20 degrees and the hand at 305,
    /// read back in 0..360.
    /// </summary>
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
        // Calling LoadFront twice and later UnloadFront twice is expected to act as one load,
        // since totalObjects falls from 4 only to 3.
        b.LoadFront(GameObject.FindGameObjectsWithTag("PickAble")[1]);
        Assert.False(b.gameObject.Controls());
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Dust").Length);
        Engine.Run(1.1f);
        Assert.True(load == null);
        Assert.Equal(20, b.front.transform.localEulerAngles.x, 0.01);
        Engine.Run(1);
        Assert.Equal(305, b.hand.transform.localEulerAngles.x, 0.01);
        Assert.True(b.gameObject.Controls());

        b.UnloadFront();
        b.UnloadFront();
        Assert.Equal(3, b.totalObjects);
        Assert.False(b.gameObject.Controls());
        Engine.Run(2.1f);
        Assert.True(b.gameObject.Controls());
        // After the dump the story changes and container1 is swapped for container2.
        Assert.Equal("Fill up the area", level.Story);
        Hidden(b.container1);
        Shown(b.container2);

        // Any gas input shows the exhaust particles and zero gas hides them again, each within one
        // 0.1-second step.
        b.GetComponent<RCC_CarControllerV3>().gasInput = 0.5f;
        Engine.Run(0.1f);
        Shown(b.silencerParticles);
        b.GetComponent<RCC_CarControllerV3>().gasInput = 0;
        Engine.Run(0.1f);
        Hidden(b.silencerParticles);
    }

    /// <summary>
    /// For levels 3 and 6 the dump of the last load hands control and the player camera to the
    /// loader, while level 4 keeps control on the bulldozer.
    /// </summary>
    [Fact]
    public void BulldozerHandsOverAtEachLevelsCount()
    {
        foreach (var (number, loads) in new[] { (3, 2), (4, 2), (6, 8) })
        {
            Scene.Start(number);
            var b = Bulldozer();
            Loads(loads);
            Engine.Run(0.1f);
            // An UnloadFront with nothing scooped is expected to leave the count at loads.
            b.UnloadFront();
            Assert.Equal(loads, b.totalObjects);
            Dump(b);
            Shown(b.upcomingSand);
            Engine.Run(2.1f);
            Assert.Equal(number != 4, b.loader.Controls());
            Assert.Equal(number == 4, b.gameObject.Controls());
            Assert.Equal(number != 4, b.playerCam.GetComponent<RCC_Camera>().playerCar == b.loader.transform);
        }

        // Level 9 parks the bulldozer at level9Position as a static, uncontrolled object with
        // animatObject on; after one dump and 2.6 seconds, control, the mixturePositio pose and
        // the free-look camera target go to the mixture.
        var level = Scene.Start(9);
        var m = Bulldozer();
        m.level9Position.transform.position = new Vector3(40, 0, 40);
        Loads(17);
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(40, 0, 40), m.transform.position);
        Assert.False(m.gameObject.Controls());
        Assert.True(m.gameObject.isStatic && m.animatObject.activeSelf);
        Dump(m);
        Assert.Equal("Fill the are with help of Mixture", level.Story);
        Engine.Run(2.6f);
        Assert.True(m.mixture.Controls());
        Assert.Equal(m.mixturePositio.transform.position, m.mixture.transform.position);
        Assert.Same(m.mixture.transform, m.freeRegCame.GetComponent<FreeLookCam>().Target);
        Hidden(m.upcomingSand);
    }
}
