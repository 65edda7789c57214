/*
 * Covers the mixer stage. A Counter moves control from one fire machine to the next as each parks.
 * A Mixture truck parks, then pours or hands over to the pump, fork lifter and crane. A pump
 * filler grows a roof load. Each hand-over moves the camera anchor, the story text and the active
 * controls together after a delay, so the tests wait between the trigger and the check.
 * Scene.Start is called again inside a test to switch level, and the mixer is rebuilt after each
 * call.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scene;

public class MixerTests
{
    [Fact]
    public void FireMachinesParkOneAfterAnother()
    {
        var level = Scene.Start(4, 4);
        var c = Make("Counter").Add<Counter>();
        // Four machines and four positions; only machine 0 is controllable and only position 0 is
        // active at the start.
        c.fireMachines = new GameObject[4];
        c.positions = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            c.fireMachines[i] = Car("FireMachine" + i, i == 0);
            c.fireMachines[i].AddComponent<LoadingFireMachines>();
            c.positions[i] = Make("Position" + i, active: i == 0);
        }
        // The trailer appears here when the second park completes, checked as (9,0,9).
        c.position.transform.SetPositionAndTurn(9, 0, 9, 0);
        Engine.Run(0.1f);
        // Parking machine next-1 activates position next and passes control and the anchor to
        // machine next. The second park brings out the trailer instead.
        foreach (var next in new[] { 1, 2, 3 })
        {
            var park = Trigger("Park", "Destination");
            c.fireMachines[next - 1].SendMessage("OnTriggerEnter", park);
            Engine.Run(1.6f);
            if (next == 2)
            {
                Hidden(c.loading);
                Shown(c.trailer, c.arrows);
                Assert.Equal(new Vector3(9, 0, 9), c.trailer.transform.position);
                Assert.Same(c.trailer.transform, level.Anchor);
                Assert.Equal("Drive Trailer to the destination", level.Story);
                continue;
            }
            Assert.True(c.positions[next].activeSelf && c.fireMachines[next].Controls());
            Assert.False(c.positions[next - 1].activeSelf || c.fireMachines[next - 1].Controls());
            Assert.Same(c.fireMachines[next].transform, level.Anchor);
            Assert.Equal("Drive and park on the position given to you", level.Story);
        }
        // The fourth park finishes the stage: no blink at 0.1 s, then 100% and completion 2.1 s
        // later.
        c.fireMachines[3].SendMessage("OnTriggerEnter", Trigger("Park", "Destination"));
        Engine.Run(0.1f);
        Hidden(level.Blink);
        Engine.Run(2.1f);
        Assert.Equal("100%", level.Text);
        Assert.True(level.Complete);
    }

    static Mixture Mixer()
    {
        var m = Car("Mixture", control: true).Add<Mixture>();
        // Parking moves the mixer to newPosition, checked as (3,0,3).
        m.newPosition.SetPositionAndTurn(3, 0, 3, 90);
        m.forkLifter = Car("ForkLifter");
        m.loader = Car("Loader");
        Make("FreeCam").AddComponent<FreeLookCam>();
        return m;
    }

    [Fact]
    public void MixerParksAndPoursInLevelFive()
    {
        var level = Scene.Start(5);
        var m = Mixer();
        m.btnUnlod.SetActive(true);
        Engine.Run(0.1f);
        // On start rotatePart is tilted to 5 degrees about X.
        Assert.Equal(5, m.rotatePart.transform.localEulerAngles.x, 0.01);
        m.SendMessage("OnTriggerEnter", Trigger("Destination", "Destination"));
        Shown(level.Blink);
        Engine.Run(1.6f);
        Shown(m.controls);
        Assert.Equal(new Vector3(3, 0, 3), m.transform.position);
        Assert.Equal("Press button to fill area", level.Story);
        Engine.Run(0.42f);
        // The unload button pulses; 0.42 s after parking its scale is 0.9.
        Assert.Equal(0.9, m.btnUnlod.transform.localScale.x, 0.01);

        // UnloadMixture hides the button and shows particles within 2.1 s. The level completes
        // between 21.9 s and 22.1 s, with the concrete at y -2.22.
        m.UnloadMixture();
        Hidden(m.btnUnlod);
        Engine.Run(2.1f);
        Shown(m.fillingParticles);
        Engine.Run(19.8f);
        Assert.False(level.Complete);
        Engine.Run(0.2f);
        Assert.Equal(-2.22, m.fillingConcrete.transform.localPosition.y, 0.001);
        Assert.True(level.Complete);
    }

    [Fact]
    public void MixerHandsOverToPumpForkLifterAndCrane()
    {
        Scene.Start(4);
        var m = Mixer();
        Engine.Run(0.1f);
        Shown(m.thrower);

        var level = Scene.Start(7);
        m = Mixer();
        // Level 7 parks at level7NewPosition instead of newPosition and anchors the camera on the
        // pump filling object.
        m.level7NewPosition.transform.position = new Vector3(-4, 0, 0);
        Engine.Run(0.1f);
        m.SendMessage("OnTriggerEnter", Trigger("Destination", "Destination"));
        Engine.Run(1.6f);
        Assert.Equal(new Vector3(-4, 0, 0), m.transform.position);
        Assert.Same(m.pumpFillingObject.transform, level.Anchor);
        Shown(m.fillingParticles);
        // After 5 s of pouring a blink shows, and the pump controls follow 1.5 s later.
        Engine.Run(5);
        Shown(level.Blink);
        Engine.Run(1.5f);
        Shown(m.pumpControls);
        Assert.Same(m.camFollwPart.transform, level.Anchor);
        Assert.Equal("Press button to operate filling machinary", level.Story);

        m.forLifterPosition.transform.position = new Vector3(0, 0, 8);
        // The caller starts the switch coroutines. Each needs about 2.5 s before the new vehicle
        // sits at its position with control.
        m.StartCoroutine(m.SwitchToForkLifter());
        Engine.Run(2.6f);
        Assert.True(m.forkLifter.Controls() && m.forkLifterContrls.activeSelf && m.activForForklifter.activeSelf);
        Assert.False(m.gameObject.Controls() || m.mixtureControls.activeSelf || m.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0, 8), m.forkLifter.transform.position);
        Assert.Same(m.forkLifter.transform, Object.FindObjectOfType<FreeLookCam>().Target);

        m.cranPosition.transform.position = new Vector3(5, 5, 5);
        m.StartCoroutine(m.SwitchToCrane());
        Engine.Run(2.6f);
        Assert.Equal(new Vector3(5, 5, 5), m.crane.transform.position);
        // The crane's arrival shows its UI and objects and hides the mixer.
        Shown(m.craneFreak, m.cranControls, m.placer, m.activeObjects);
        Hidden(m.gameObject);
    }

    [Fact]
    public void PumpFillerGrowsLoadOnlyInLevelThree()
    {
        // The same filler runs in levels 2 and 3. Only level 3 removes the roof's BoxCollider by
        // 20 s, scales it from 0.1 to 1 by 22.1 s, and reports 100%.
        foreach (var number in new[] { 2, 3 })
        {
            var level = Scene.Start(number);
            var filler = Make("Filler").AddComponent<MixturePumpFiller>();
            var roof = Trigger("Roof", "PickAble").gameObject;
            roof.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            Engine.Run(0.1f);
            filler.SendMessage("OnTriggerEnter", roof.GetComponent<Collider>());
            Engine.Run(19.9f);
            Assert.Equal(number == 3, roof.GetComponent<BoxCollider>() == null);
            Engine.Run(2.2f);
            Assert.Equal(number == 3 ? 1 : 0.1f, roof.transform.localScale.x);
            Assert.Equal(number == 3 ? "100%" : "0%", level.Text);
        }
    }
}
