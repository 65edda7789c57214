using UnityEngine;
using Xunit;
using static Scene;

public class CraneTests
{
    public static MobileTowerCrane MobileCrane()
    {
        var car = Car("MobileCrane");
        var c = car.AddComponent<MobileTowerCrane>();
        c.body = Make("Body", car.transform).transform;
        c.lBow = Make("Boom", c.body).transform;
        (c.minBody, c.maxBody, c.minLBow, c.maxLBow) = (-20, 20, -10, 10);
        c.extendPart1 = Make("Extend1", c.lBow);
        c.extendPart2 = Make("Extend2", c.lBow);
        foreach (var part in new[] { c.extendPart1, c.extendPart2 })
        {
            part.transform.localEulerAngles = new Vector3(0, -90, 0);
            part.transform.localPosition = new Vector3(-0.08f, 0, 0);
        }
        c.rope = Make("Rope", c.lBow);
        c.hook = Make("Hook");
        c.followPoint = Make("FollowPoint", c.lBow).transform;
        c.followPoint.localPosition = new Vector3(0, -3, 5);
        c.audioSource = car.GetComponent<AudioSource>();
        c.operatingControls = Make("MobileCraneControls", active: false);
        return c;
    }

    [Fact]
    public void MobileCraneMovesWithinLimits()
    {
        var level = Scene.Start(3);
        var c = MobileCrane();
        c.rope.transform.rotation = Quaternion.Euler(20, 90, 0);
        Engine.Run(0.1f);
        Assert.True(c.operatingControls.activeSelf);
        Assert.Equal(new Vector3(0, 90, 0).ToString(), c.rope.transform.rotation.eulerAngles.ToString());

        c.StateBody = 1;
        c.StateLBow = -1;
        Engine.Run(2);
        Assert.True(c.audioSource.enabled);
        Assert.InRange(c.body.localEulerAngles.y, 20, 20.4);
        Assert.InRange(c.lBow.localEulerAngles.z, 349.7, 350);
        c.StateBody = c.StateLBow = 0;
        Engine.Run(0.1f);
        Assert.False(c.audioSource.enabled);
        Assert.Equal(c.followPoint.position.ToString(), c.hook.transform.position.ToString());
        Assert.Equal(c.followPoint.rotation.eulerAngles.ToString(), c.hook.transform.eulerAngles.ToString());

        c.StateExtexShrink = 1;
        Engine.Run(0.5f);
        Assert.InRange(c.extendPart1.transform.localPosition.x, 0, 0.021);
        c.StateExtexShrink = -1;
        Engine.Run(0.5f);
        Assert.InRange(c.extendPart1.transform.localPosition.x, -0.101, -0.0808);
        c.StateExtexShrink = 0;

        c.DownUpStat = -1;
        Engine.Run(3);
        Assert.InRange(c.rope.transform.localScale.y, 0.01652665, 0.0167);
        c.DownUpStat = 1;
        Engine.Run(3);
        Assert.InRange(c.rope.transform.localScale.y, 0.0055, 0.005611429);

        c.SendMessage("OnTriggerEnter", Trigger("Destroyer"));
        Assert.True(level.Manager.gameOverPanel.activeSelf);
    }
}
