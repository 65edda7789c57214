/*
 * Tests the excavator script on a hand-built rig. Excavator makes a controllable car with a body,
 * boom, arm and bucket, each parented to the one before, and gives each joint its own rotation
 * limits; Curl holds the bucket input for a set time. Digging is driven only through StateHand and
 * trigger or collision messages, and the tests read pickNow, dropNow, the level's progress text
 * and parenting.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class ExcavatorTests
{
    static ExcavatorControl Excavator()
    {
        var car = Car("Excavator", control: true);
        var ex = car.AddComponent<ExcavatorControl>();
        ex.body = Make("Body", car.transform).transform;
        ex.lBow = Make("Boom", ex.body).transform;
        ex.arm = Make("Arm", ex.lBow).transform;
        ex.hand = Make("Bucket", ex.arm).transform;
        (ex.minBody, ex.maxBody, ex.minLBow, ex.maxLBow) = (-30, 30, -20, 20);
        (ex.minArm, ex.maxArm, ex.minHand, ex.maxHand) = (-10, 10, -40, 80);
        ex.chainRigh = Make("TrackRight", car.transform).AddComponent<MeshRenderer>();
        ex.chainLeft = Make("TrackLeft", car.transform).AddComponent<MeshRenderer>();
        ex.moveSpeed = 0.5f;
        ex.operatingControls = Make("ExcavatorControls", active: false);
        ex.sandInhand = Make("SandInBucket", ex.hand, active: false);
        ex.pickObjectsParent = Make("PickPoint", ex.hand);
        ex.sandParticles = Make("SandParticles");
        return ex;
    }

    /// <summary>
    /// Holds StateHand for the given seconds, then clears it so the bucket is still before the next
    /// step.
    /// </summary>
    static void Curl(ExcavatorControl ex, int state, float seconds)
    {
        ex.StateHand = state;
        Engine.Run(seconds);
        ex.StateHand = 0;
    }

    /// <summary>
    /// After curling in, pickNow is set. A Thrower touch followed by curling out sets only dropNow
    /// and leaves 0%. A heap touch instead fills the bucket; curling out then destroys the heap,
    /// empties the bucket, and after 2.1 seconds the text reads 50%.
    /// </summary>
    [Fact]
    public void ExcavatorDigsHeapAndDropsItInThrower()
    {
        var level = Scene.Start(2, 2);
        var ex = Excavator();
        var heap = Trigger("Heap", "PickAble");
        var thrower = Trigger("Thrower");
        Engine.Run(0.1f);
        Shown(ex.operatingControls);

        Curl(ex, -1, 0.2f);
        Assert.True(ex.pickNow);
        ex.SendMessage("OnTriggerStay", thrower);
        Curl(ex, 1, 1.5f);
        Assert.True(ex.dropNow);
        Assert.False(ex.pickNow);
        Assert.Equal("0%", level.Text);

        Curl(ex, -1, 1.5f);
        Assert.True(ex.pickNow);
        ex.SendMessage("OnTriggerStay", heap);
        Shown(ex.sandInhand);
        Curl(ex, 1, 1.5f);
        Assert.True(heap == null);
        Hidden(ex.sandInhand);
        Assert.InRange(ex.hand.localEulerAngles.z, 78, 82);
        Engine.Run(2.1f);
        Assert.Equal("50%", level.Text);

        var car = ex.GetComponent<RCC_CarControllerV3>();
        // At speed 1 the right track's texture offset x is expected to equal Time.time times
        // moveSpeed (0.5); at speed 0.9 the left track's offset does not change over 0.1 seconds.
        car.speed = 1;
        Engine.Run(0.1f);
        Assert.Equal(Time.time * 0.5f, ex.chainRigh.material.GetTextureOffset("_MainTex").x, 0.02);
        car.speed = 0.9f;
        float offset = ex.chainLeft.material.GetTextureOffset("_MainTex").x;
        Engine.Run(0.1f);
        Assert.Equal(offset, ex.chainLeft.material.GetTextureOffset("_MainTex").x);

        // Falling to y -115 is expected to end the game.
        ex.transform.position = new Vector3(0, -115, 0);
        Engine.Run(0.1f);
        Shown(level.Manager.gameOverPanel);
    }

    /// <summary>
    /// In level 4 the controls stay hidden, and a PickAble rock that hits before any dig is not
    /// picked. A heap dropped into the Thrower is kept, yet still counts 50%. After two seconds of
    /// curling in, the rock is parented to pickObjectsParent with its collider off and its
    /// Rigidbody removed.
    /// </summary>
    [Fact]
    public void ExcavatorLevelFourKeepsHeapAndBucketCarriesPickAble()
    {
        var level = Scene.Start(4, 2);
        var ex = Excavator();
        var heap = Trigger("Heap", "PickAble");
        var rock = Trigger("Rock", "PickAble").gameObject;
        rock.AddComponent<Rigidbody>();
        Engine.Run(0.1f);
        Hidden(ex.operatingControls);
        ex.SendMessage("OnCollisionEnter", new Collision(rock));
        Assert.Null(rock.transform.parent);

        Curl(ex, -1, 0.1f);
        ex.SendMessage("OnTriggerStay", heap);
        ex.SendMessage("OnTriggerStay", Trigger("Thrower"));
        Curl(ex, 1, 2.5f);
        Engine.Run(2);
        Assert.True(heap != null);
        Assert.Equal("50%", level.Text);
        Curl(ex, -1, 2);
        ex.SendMessage("OnCollisionEnter", new Collision(rock));
        Engine.Run(0.1f);
        Assert.Same(ex.pickObjectsParent.transform, rock.transform.parent);
        Assert.False(rock.GetComponent<BoxCollider>().enabled);
        Assert.Null(rock.GetComponent<Rigidbody>());
    }
}
