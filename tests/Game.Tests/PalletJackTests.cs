/*
 * Drives a PalletJack fork lifter through three actions: picking a slab, unloading it at a trigger
 * named Final, and carrying a second slab onto the loader. Jack builds the lifter with an
 * objectPos child, the loader with its place position, and the UI and cameras the component
 * toggles. Collision messages start the pick-up and the loading. Control is withdrawn while each
 * animation runs and returned afterwards in level 5.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class PalletJackTests
{
    public static PalletJack Jack()
    {
        var car = Car("ForkLifter", control: true);
        var p = car.AddComponent<PalletJack>();
        p.lifter = Make("Lifter", car.transform);
        p.objectPos = Make("ObjectPos", p.lifter.transform).transform;
        p.objectPos.localPosition = new Vector3(0, 0.2f, 1);
        p.loader = Car("Loader");
        p.loader.tag = "Loader";
        p.loaderPlacePos = Make("PlacePos", p.loader.transform);
        // Loading moves the slab to this world position and yaw, checked later as (20,1,0) and 90.
        p.loaderPlacePos.transform.position = new Vector3(20, 1, 0);
        p.loaderPlacePos.transform.eulerAngles = new Vector3(0, 90, 0);
        // In level 7 the jack is parked here, made static and left without control.
        p.level7Position = At(-5, 0, 5, 180).gameObject;
        p.driveControls = Make("DriveControls", active: false);
        p.forkLifterControl = Make("ForkLifterControls");
        p.btnUnload = Make("BtnUnload", active: false);
        p.freeRegCam = Make("FreeCam");
        p.playerCam = Make("PlayerCam", active: false);
        p.playerCam.AddComponent<RCC_Camera>();
        p.arrows = Make("Arrows", active: false);
        return p;
    }

    public static GameObject Slab()
    {
        // The slab is a PickAble trigger with an Arrow child that is hidden once the slab is
        // picked.
        var slab = Trigger("Slab", "PickAble").gameObject;
        slab.transform.position = new Vector3(3, 0, 3);
        Make("Arrow", slab.transform);
        return slab;
    }

    [Fact]
    public void PalletJackLiftsUnloadsAndLoadsTheLoader()
    {
        var level = Scene.Start(5);
        var p = Jack();
        var slab = Slab();
        Engine.Run(0.1f);

        // Picking removes control for about a second and parents the slab to the lifter, which
        // rises to about 0.5 by 2.1 s.
        p.SendMessage("OnCollisionEnter", new Collision(slab));
        Assert.False(p.gameObject.Controls());
        Engine.Run(1.1f);
        Assert.True(p.gameObject.Controls());
        Assert.Same(p.lifter.transform, slab.transform.parent);
        Assert.False(slab.transform.Find("Arrow").gameObject.activeSelf);
        Engine.Run(1);
        Assert.InRange(p.lifter.transform.localPosition.y, 0.5, 0.521);

        // Staying in Final shows the unload button. Unload lowers the lifter to about -0.74,
        // unparents the slab, untags it and hides the button.
        p.SendMessage("OnTriggerStay", Trigger("Final"));
        Shown(p.btnUnload);
        p.Unload();
        Engine.Run(1.5f);
        Assert.InRange(p.lifter.transform.localPosition.y, -0.751, -0.73);
        Assert.Null(slab.transform.parent);
        Assert.Equal("Untagged", slab.tag);
        Hidden(p.btnUnload);

        var second = Slab();
        p.SendMessage("OnCollisionEnter", new Collision(second));
        Engine.Run(1.1f);
        // Touching the loader while carrying reparents the slab to it at once. The slab reaches
        // the place position within about 1 s and turns to 90 a second later, and then control
        // passes to the loader.
        p.SendMessage("OnCollisionEnter", new Collision(p.loader));
        Assert.Same(p.loader.transform, second.transform.parent);
        Engine.Run(1.1f);
        Assert.Equal(new Vector3(20, 1, 0).ToString(), second.transform.position.ToString());
        Shown(level.Blink);
        Engine.Run(1);
        Assert.Equal(90, second.transform.eulerAngles.y, 0.01);
        Engine.Run(1);
        Assert.True(p.loader.Controls());
        Shown(p.arrows);
        Assert.Equal("Drive to the construction site", level.Story);
    }

    [Fact]
    public void PalletJackParkedInLevelSevenAndKeepsThePlayerInLevelThree()
    {
        Scene.Start(7);
        var p = Jack();
        var slab = Slab();
        Engine.Run(0.1f);
        Assert.Equal(new Vector3(-5, 0, 5), p.transform.position);
        Assert.False(p.gameObject.Controls());
        Assert.True(p.gameObject.isStatic);
        p.SendMessage("OnCollisionEnter", new Collision(slab));
        Engine.Run(1.1f);
        // In level 7 neither a Truck nor the loader collision takes the slab off the lifter.
        p.SendMessage("OnCollisionEnter", new Collision(Make("Truck")));
        p.SendMessage("OnCollisionEnter", new Collision(p.loader));
        Assert.Same(p.lifter.transform, slab.transform.parent);

        Scene.Start(3);
        p = Jack();
        slab = Slab();
        Engine.Run(0.1f);
        p.SendMessage("OnCollisionEnter", new Collision(slab));
        Engine.Run(1.1f);
        p.SendMessage("OnCollisionEnter", new Collision(p.loader));
        // In level 3 the slab is loaded but control stays with the jack; a new slab collision
        // takes control away for the next pick.
        Engine.Run(3.5f);
        Assert.Same(p.loader.transform, slab.transform.parent);
        Assert.False(p.loader.Controls());
        Assert.True(p.gameObject.Controls());
        p.SendMessage("OnCollisionEnter", new Collision(Slab()));
        Assert.False(p.gameObject.Controls());
    }
}
