/*
 * Tests the hook that carries PickAble loads to marked positions, using the crane builders from
 * CraneTests. NewHook adds two position markers, each an inactive trigger holding a pose child,
 * and two parts whose colliders start off. Lit reports whether marker i is active and part i's
 * collider is on, which shows the tests which position comes next. Carry feeds a fresh PickAble
 * into the hook and waits long enough for it to attach.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class HookTests
{
    static Hook NewHook()
    {
        var h = Make("Hook").Add<Hook>();
        h.gameObject.AddComponent<BoxCollider>();
        h.pickObjectPos.transform.position = new Vector3(0, -2, 0);
        h.towerCrane = CraneTests.TowerCrane();
        h.mobileCrane = CraneTests.MobileCrane();
        h.positions = new[] { Marker(0), Marker(1) };
        h.parts = new[] { Trigger("Part0").gameObject, Trigger("Part1").gameObject };
        foreach (var part in h.parts)
            part.GetComponent<BoxCollider>().enabled = false;
        return h;
    }

    static bool Lit(Hook h, int i) => h.positions[i].activeSelf && h.parts[i].GetComponent<BoxCollider>().enabled;

    static GameObject Marker(float x)
    {
        var marker = Trigger("Position").gameObject;
        marker.SetActive(false);
        // Each pose sits at (x, 0, 5) turned 90 about y; a placed load is expected to take this
        // pose.
        Make("Pose", marker.transform).transform.SetPositionAndTurn(x, 0, 5, 90);
        return marker;
    }

    static void Carry(Hook h)
    {
        var load = Trigger("Pillar", "PickAble").gameObject;
        h.SendMessage("OnTriggerEnter", load.GetComponent<Collider>());
        Engine.Run(0.6f);
    }

    /// <summary>
    /// A pick retags the load Untagged, turns its collider off, and stops both cranes, giving the
    /// mobile crane drag 100. After 0.6 seconds the load hangs at pickObjectPos under the hook, and
    /// 0.2 seconds later both cranes move again with drag 0.
    /// </summary>
    [Fact]
    public void HookCarriesLoadToPositionAndLightsTheNext()
    {
        var level = Scene.Start(2, 2);
        var h = NewHook();
        Engine.Run(0.1f);
        Assert.True(Lit(h, 0));
        Assert.False(Lit(h, 1));

        var load = Trigger("Pillar", "PickAble").gameObject;
        h.SendMessage("OnTriggerEnter", load.GetComponent<Collider>());
        Assert.Equal("Untagged", load.tag);
        Assert.False(load.GetComponent<BoxCollider>().enabled);
        Assert.True(h.towerCrane.stop && h.mobileCrane.stop);
        Assert.Equal(100, h.mobileCrane.GetComponent<Rigidbody>().drag);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(0, -2, 0), load.transform.position);
        Assert.Same(h.transform, load.transform.parent);
        Engine.Run(0.2f);
        Assert.False(h.towerCrane.stop || h.mobileCrane.stop);
        Assert.Equal(0, h.mobileCrane.GetComponent<Rigidbody>().drag);

        // Touching marker 0 sets the text to 50 with no percent sign. After Carry and 0.5 more
        // seconds the first load sits at marker 0's pose, with yaw 90 and its collider back on;
        // marker 0 is destroyed and marker 1 lights.
        h.SendMessage("OnTriggerEnter", h.positions[0].GetComponent<Collider>());
        Assert.Equal("50", level.Text);
        Carry(h);
        Engine.Run(0.5f);
        Assert.True(h.positions[0] == null);
        Assert.Equal(new Vector3(0, 0, 5).ToString(), load.transform.position.ToString());
        Assert.Equal(90, load.transform.eulerAngles.y, 0.01);
        Assert.True(load.GetComponent<BoxCollider>().enabled);
        Assert.True(Lit(h, 1));
    }

    /// <summary>
    /// After four placements in level 3 the blink shows and the hook's own collider goes off. 1.5
    /// seconds later the pump gets the camera anchor, and its controls and the roof show while the
    /// tower crane's controls hide; SecondTaskAbjects then starts the module task.
    /// </summary>
    [Fact]
    public void HookTurnsToThePumpAfterFourPlacementsInLevelThree()
    {
        var level = Scene.Start(3, 4);
        var h = NewHook();
        Engine.Run(0.1f);
        for (int i = 0; i < 4; i++)
        {
            Carry(h);
            h.SendMessage("OnTriggerEnter", Marker(i).GetComponent<Collider>());
            Engine.Run(1.1f);
        }
        Shown(level.Blink);
        Assert.False(h.GetComponent<BoxCollider>().enabled);
        Engine.Run(1.5f);
        Assert.Equal("Fill roof with concrete", level.Story);
        Hidden(h.towerCrane.controls);
        Assert.Same(h.pump.transform, level.Anchor);
        Shown(h.pumpControls, h.roof);

        h.SecondTaskAbjects();
        Assert.Equal("Place modules now", level.Story);
        Shown(h.secondPlacingObjects);
    }
}
