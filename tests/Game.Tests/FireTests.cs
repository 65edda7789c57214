/*
 * Tests the fire-fighting and rescue scripts and the scripted openings of levels 5, 7 and 9. Each
 * test starts a level, builds the objects the script reads, and runs simulated time in steps that
 * land just after each timed change. It then checks the blink overlay, the story text, the camera
 * anchor and which car or character has control. SandParticles serves as the water jet: its
 * OnParticleCollision messages against Fire objects put fires out.
 */
using RootMotion.Demos;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;
using static Scene;

public class FireTests
{
    /// <summary>
    /// Fire truck whose turn is limited to 60 degrees either way and whose tilt runs from -10 to
    /// 30.
    /// </summary>
    static FireBrigade Truck()
    {
        var f = Car("FireBrigade").Add<FireBrigade>();
        (f.minRotatePart, f.maxRotatePart, f.minUpDown, f.maxUpDown) = (-60, 60, -10, 30);
        return f;
    }

    /// <summary>
    /// A fire is a BoxCollider plus a particle system capped at cap particles; with a cap of 7, one
    /// water hit leaves emission on, while a second hit and 2.1 seconds turn it off.
    /// </summary>
    static ParticleSystem Fire(int cap = 6)
    {
        var fire = Make("Fire");
        fire.AddComponent<BoxCollider>();
        var particles = fire.AddComponent<ParticleSystem>();
        particles.maxParticles = cap;
        return particles;
    }

    [Fact]
    public void FireBrigadeAimsReachesTheFireAndPutsItOut()
    {
        var level = Scene.Start(5);
        var f = Truck();
        var water = Make("Water").AddComponent<SandParticles>();
        var fire = Fire(7);
        Engine.Run(0.1f);
        (f.stateLeftRigh, f.stateUpDown) = (-1, 1);
        Engine.Run(4);
        Assert.InRange(f.operateObject.transform.localEulerAngles.y, 299.6, 300);
        Assert.InRange(f.operateObject.transform.localEulerAngles.x, 30, 30.4);
        var destination = Trigger("Target", "Destination");
        // Reaching the Destination shows the controls and the mission panel and sets the story;
        // StartWatering then shows the jet.
        f.SendMessage("OnTriggerEnter", destination);
        Shown(f.controls, level.Mission.missionPanel);
        Assert.Equal("Press button to finish fire", level.Story);
        f.StartWatering();
        Shown(f.particles);

        water.SendMessage("OnParticleCollision", fire.gameObject);
        Assert.True(fire.emission.enabled);
        water.SendMessage("OnParticleCollision", fire.gameObject);
        Engine.Run(2.1f);
        Assert.True(destination == null);
        Assert.False(fire.emission.enabled);
        Assert.Equal("100%", level.Text);
    }

    /// <summary>
    /// Level 8 ignores the Destination and keeps the controls hidden. For Scene.Start(6, 11), ten
    /// hits show no blink after 1.6 seconds, and the eleventh hit shows it. 1.6 seconds later the
    /// on-foot rescue is set up and the truck is hidden.
    /// </summary>
    [Fact]
    public void LevelSixElevenFiresHandOverToTheRescueAndOtherLevelsIgnoreTheTarget()
    {
        var level = Scene.Start(8);
        var f = Truck();
        Engine.Run(0.1f);
        f.SendMessage("OnTriggerEnter", Trigger("Target", "Destination"));
        Hidden(f.controls);

        level = Scene.Start(6, 11);
        f = Truck();
        var water = Make("Water").Add<SandParticles>();
        Engine.Run(0.1f);
        Assert.True(f.GetComponent<AudioSource>().enabled);
        for (int i = 0; i < 10; i++)
            water.SendMessage("OnParticleCollision", Fire().gameObject);
        Engine.Run(1.6f);
        Hidden(level.Blink);
        water.SendMessage("OnParticleCollision", Fire().gameObject);
        Shown(level.Blink);
        Engine.Run(1.6f);
        Assert.StartsWith("Follow arrows and save kid", level.Story);
        Shown(water.activeObjects, water.characterConstols);
        Hidden(f.gameObject);
    }

    /// <summary>
    /// Gives the walker a kid to hold and poses for pickPoint and talkPoint; talkPoint's 90-degree
    /// turn is what movePoint is later expected to copy.
    /// </summary>
    static ControllingCaharacter Walker()
    {
        var w = Make("Walker").Add<ControllingCaharacter>();
        w.gameObject.AddComponent<Rigidbody>();
        w.pickSphere = Make("Kid").AddComponent<PickUpSphere>();
        w.pickPoint.SetPositionAndTurn(0, 1, 0, 0);
        w.talkPoint.SetPositionAndTurn(0, 2, 0, 90);
        return w;
    }

    /// <summary>
    /// The Point trigger picks the kid and brakes the walker with drag 200, which falls back to
    /// 0.05 within 1.6 seconds. The kid touching the Loader-tagged ambulance gives it control and a
    /// blink. After 1.6 seconds the camera and story move to the drive, and 2.1 seconds later the
    /// text reads 100%.
    /// </summary>
    [Fact]
    public void RescueOnFootPicksTheKidAndHandsOverToTheAmbulance()
    {
        var level = Scene.Start(6, 3);
        var w = Walker();
        var kid = Make("Carried").Add<StrechCharacter>();
        var ambulance = Car("Ambulance");
        Engine.Run(0.1f);
        w.SendMessage("OnTriggerEnter", Trigger("Point"));
        Assert.True(w.pickSphere.holding && w.reachPoint.activeSelf);
        Assert.Equal(200, w.GetComponent<Rigidbody>().drag);
        Engine.Run(1.6f);
        Assert.Equal(0.05f, w.GetComponent<Rigidbody>().drag);
        w.SendMessage("OnTriggerEnter", Trigger("Final"));
        kid.SendMessage("OnTriggerEnter", Trigger("Final"));
        kid.SendMessage("OnTriggerEnter", Trigger("Ambulance", "Loader"));
        Assert.True(ambulance.Controls() && level.Blink.activeSelf);
        Engine.Run(1.6f);
        Assert.Same(ambulance.transform, level.Anchor);
        Assert.Equal("Drive to the hospital by following arrows", level.Story);
        Shown(kid.driveControls, kid.arrows);
        Engine.Run(2.1f);
        Assert.Equal("100%", level.Text);

        // The phone is in the hand 0.6 seconds after PickPhone; later movePoint is expected to
        // follow talkPoint, even a move made after setup, with the 90-degree yaw.
        w.PickPhone();
        Engine.Run(0.6f);
        Assert.Same(w.phoneParent.transform, w.phone.transform.parent);
        Engine.Run(0.9f);
        w.talkPoint.position = new Vector3(0, 3, 0);
        Engine.Run(0.1f);
        Assert.Equal(w.talkPoint.position, w.movePoint.position);
        Assert.Equal(90, w.movePoint.eulerAngles.y, 0.01);
    }

    /// <summary>
    /// Cumulative times: at 20.1 seconds the phone rings with a blink, at 21.6 the simple camera
    /// shows, and by 27.1 the call is over with the phone in hand. A blink follows at 31.6, and at
    /// 33.1 the fire truck is active, controlled, at fireBPosition, anchored by the camera and
    /// audible.
    /// </summary>
    [Fact]
    public void LevelFivePhoneCallGivesTheFireTruck()
    {
        var level = Scene.Start(5);
        var a = Make("Scene").Add<LevelFiveAnimations>();
        a.gameObject.AddComponent<InteractionSystem>();
        a.GM = level.Manager;
        a.phoneSource = a.gameObject.AddComponent<AudioSource>();
        a.fireMachine = Car("FireTruck");
        a.fireMachine.SetActive(false);
        a.fireBPosition.SetPositionAndTurn(6, 0, 6, 30);
        var w = Walker();
        Engine.Run(20.1f);
        Assert.True(level.Blink.activeSelf && a.phoneSource.enabled);
        Engine.Run(1.5f);
        Shown(a.simpleCamera);
        Engine.Run(5.5f);
        Assert.False(a.phoneSource.enabled);
        Assert.Same(w.phoneParent.transform, w.phone.transform.parent);
        Engine.Run(4.5f);
        Shown(level.Blink);
        Engine.Run(1.5f);
        Assert.True(a.fireMachine.activeSelf && a.fireMachine.Controls() && a.ottiCamera.activeSelf && a.arrows.activeSelf);
        Assert.Equal(new Vector3(6, 0, 6), a.fireMachine.transform.position);
        Assert.Same(a.fireMachine.transform, level.Anchor);
        Assert.True(a.fireMachine.GetComponent<AudioSource>().enabled);
    }

    /// <summary>
    /// At 5.1 seconds a second Body sits at position and position is destroyed, a blink follows at
    /// 7.1 and particles by 18.6; at 28.6 the text is at x -6762 with a blink, and 1.6 seconds
    /// later the fire brigade takes over.
    /// </summary>
    [Fact]
    public void LevelSevenBlastGivesTheFireBrigadeAfterTheText()
    {
        var level = Scene.Start(7);
        var a = Make("Scene").Add<LevelSevenAnimations>();
        a.instantiateBody = Make("Body", tag: "Body");
        a.position.transform.position = new Vector3(2, 0, 2);
        a.fireBrigade = Car("FireBrigade");
        Engine.Run(5.1f);
        var bodies = GameObject.FindGameObjectsWithTag("Body");
        Assert.Equal(new Vector3(2, 0, 2), bodies[1].transform.position);
        Assert.True(a.position == null);
        Engine.Run(2);
        Shown(level.Blink);
        Engine.Run(11.5f);
        Shown(a.activeParticles);
        Engine.Run(10);
        Assert.Equal(-6762, a.animateText.transform.localPosition.x);
        Shown(level.Blink);
        Engine.Run(1.6f);
        Assert.Same(a.fireBrigade.transform, level.Anchor);
        Assert.StartsWith("Follow arrows and reach to the destination", level.Story);
        Assert.True(a.arrwos.activeSelf && a.driveControls.activeSelf && a.fireBrigade.GetComponent<AudioSource>().enabled);
    }

    /// <summary>
    /// With time 4 the blink follows just after 4 seconds, and 1.5 seconds later the truck gets the
    /// anchor, the story, the arrows, the drive controls and its audio.
    /// </summary>
    [Fact]
    public void LevelNineOpeningGivesTheFireTruckAfterItsTime()
    {
        var level = Scene.Start(9);
        var a = Make("Scene").Add<LevelNie>();
        a.time = 4;
        var truck = Car("FireTruck");
        Engine.Run(4.1f);
        Shown(level.Blink);
        Engine.Run(1.5f);
        Assert.Same(truck.transform, level.Anchor);
        Assert.Equal("Follow arrows and reach to the Factory and finish fire", level.Story);
        Assert.True(a.arrows.activeSelf && a.driveControls.activeSelf && truck.GetComponent<AudioSource>().enabled);
    }
}
