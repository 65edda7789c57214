/*
 * Runs several small animation components together in one scene: a blinking, pulsing and bobbing
 * marker, a fading renderer, a spinning wheel, a scrolling belt texture, and a detector that lifts
 * objects staying in it. Assertions come at fixed times, so each expected value follows from a
 * rate and the elapsed time.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class MarkerTests
{
    [Fact]
    public void MarkersBlinkFadePulseAndBobWhileSceneryMoves()
    {
        Scene.Start(1);
        var marker = Make("Marker");
        marker.transform.localScale = new Vector3(2, 2, 2);
        var renderer = marker.AddComponent<MeshRenderer>();
        var blink = marker.AddComponent<AnimatObjects>();
        (blink.mat1, blink.mat2) = (renderer.material, new Material());
        blink.animatPointingArea = blink.animatUpDown = true;
        blink.animateArea = Make("Area");
        blink.animateObject = Make("Arrow");
        var fader = Make("Fader");
        fader.AddComponent<MeshRenderer>();
        var fade = fader.AddComponent<AnimatObjects>();
        (fade.blinking, fade.fade) = (false, true);
        var wheel = Make("Wheel").AddComponent<WheelMover>();
        wheel.Z = true;
        var belt = Make("Belt");
        belt.AddComponent<MeshRenderer>();
        belt.AddComponent<MoveOfset>();
        var detector = Make("Detector");
        detector.AddComponent<CollisionDetector>();
        var upcoming = Trigger("UpComing");
        upcoming.transform.position = new Vector3(0, 8, 0);

        Engine.Run(0.1f);
        // ToString rounds the components, so small float drift after the pulse does not fail the
        // comparison.
        Assert.Equal(new Vector3(2, 2, 2).ToString(), marker.transform.localScale.ToString());
        // 50 degrees after 0.1 s means the wheel turns about 500 degrees per second around Z.
        Assert.Equal(50, wheel.transform.localEulerAngles.z, 0.01);
        // While the trigger stays inside, the object rises from y 8 into the 9.1–9.3 band, and it
        // stays there after exit.
        detector.SendMessage("OnTriggerStay", upcoming);
        Engine.Run(0.12f);
        Assert.Same(blink.mat2, renderer.material);
        // The belt offset scrolls at 0.5 texture units per second, within 0.02.
        Assert.Equal(Time.time * 0.5f, belt.GetComponent<MeshRenderer>().material.GetTextureOffset("_MainTex").x, 0.02);
        Assert.InRange(upcoming.transform.position.y, 9.1, 9.3);
        detector.SendMessage("OnTriggerExit", upcoming);
        Engine.Run(0.2f);
        Assert.Same(blink.mat1, renderer.material);
        // By 0.42 s the pointing area has shrunk to 0.8 of its size.
        Assert.Equal(0.8, blink.animateArea.transform.localScale.x, 0.001);
        Assert.InRange(upcoming.transform.position.y, 9.1, 9.3);
        Engine.Run(0.1f);
        // The fader is red at 0.52 s and green at 1.02 s.
        Assert.Equal(Color.red, fader.GetComponent<MeshRenderer>().material.color);
        Engine.Run(0.5f);
        Assert.Equal(Color.green, fader.GetComponent<MeshRenderer>().material.color);
        Engine.Run(0.5f);
        // The arrow reaches 0.44 and is back within 0.02 of 0 only 0.02 s later.
        Assert.Equal(0.44, blink.animateObject.transform.localPosition.y, 0.001);
        Engine.Run(0.02f);
        Assert.InRange(blink.animateObject.transform.localPosition.y, 0, 0.02);
    }
}
