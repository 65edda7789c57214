/*
 * Checks how a level starts and ends through the mission, progress and manager objects reached
 * from the Scene level handle. The player and the second vehicle move to their configured markers.
 * The briefing story shows unless the level has none. Progress steps accumulate into a percentage
 * that completes the level. The last test covers level 10 credits and the manager's blink and
 * game-over panels.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class MissionTests
{
    [Fact]
    public void LevelStartShowsVehiclesAndBriefing()
    {
        var level = Scene.Start(1);
        var player = Car("Bulldozer");
        var second = Make("Loader", active: false);
        level.Mission.player = player;
        level.Mission.driver = Make("Driver");
        // Position and Y rotation come from this marker; the second vehicle is activated and moved
        // to its own marker.
        level.Mission.playerPosition = At(5, 0, 2, 90);
        level.Mission.secondPlayer = second;
        level.Mission.secondPlayerPosition = At(-3, 1, 0);
        level.Mission.driveControls = Make("DriveControls", active: false);
        Engine.Run(0.6f);

        Assert.Equal(new Vector3(5, 0, 2), player.transform.position);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Shown(second);
        Assert.Equal(new Vector3(-3, 1, 0), second.transform.position);
        Assert.True(player.Controls());
        Shown(level.Mission.driveControls, level.Mission.missionPanel);
        Assert.Equal("Story 1", level.Story);

        Time.timeScale = 0;
        // Hiding the briefing restores timeScale to 1. The panel stays for about half a second,
        // ending at y 1601, and is then hidden.
        level.Mission.HideBriefening();
        Assert.Equal(1, Time.timeScale);
        Engine.Run(0.4f);
        Shown(level.Mission.missionPanel);
        Engine.Run(0.2f);
        Assert.Equal(1601, level.Mission.panelChild.transform.localPosition.y);
        Hidden(level.Mission.missionPanel);
    }

    [Fact]
    public void NoDriverNoControlAndLevelSevenHasNoBriefing()
    {
        // Without a driver the player gets no control, and level 7 has neither a briefing panel
        // nor a story.
        var level = Scene.Start(7);
        var player = Car("FireBrigade");
        level.Mission.player = player;
        level.Mission.playerPosition = At(0, 0, 0);
        Engine.Run(0.1f);
        Assert.False(player.Controls());
        Hidden(level.Mission.missionPanel);
        Assert.Equal("", level.Story);
    }

    [Fact]
    public void ProgressMovesToLevelComplete()
    {
        // With Scene.Start(2, 3) each Progress(100) adds a third: 33%, 66%, 100%, with the fill
        // amount truncating to the same integer.
        var level = Scene.Start(2, 3);
        Engine.Run(0.1f);
        Shown(level.Progress.progressBar);
        Assert.Equal("0%", level.Text);
        foreach (var expected in new[] { "33%", "66%", "100%" })
        {
            level.Progress.Progress(100);
            // Each step animates for about 2 s: the level is not complete at 1.9 s, and the text
            // has updated by 2.1 s.
            Engine.Run(1.9f);
            Assert.False(level.Complete);
            Engine.Run(0.2f);
            Assert.Equal(expected, level.Text);
            Assert.Equal(int.Parse(expected.TrimEnd('%')), (int)(level.Progress.fillImage.fillAmount * 100));
        }
        Assert.True(level.Complete);
        level.Manager.levelCompletePanel.SetActive(false);
        Engine.Run(0.5f);
        Assert.False(level.Complete);
    }

    [Fact]
    public void LevelTenShowsCreditsAndPanelsShow()
    {
        var level = Scene.Start(10);
        level.Progress.allControls.SetActive(true);
        level.Progress.craneConstrols.SetActive(true);
        var car = Car("Crane");
        car.GetComponent<AudioSource>().enabled = true;
        Engine.Run(0.1f);
        level.Progress.Progress(100);
        // In level 10 full progress shows the credits rather than the complete panel, hides both
        // control panels, and disables the car's AudioSource.
        Engine.Run(4.5f);
        Shown(level.Progress.zalrefenCredits);
        Hidden(level.Progress.allControls, level.Progress.craneConstrols);
        Assert.False(car.GetComponent<AudioSource>().enabled);
        Assert.False(level.Complete);

        level.Manager.BlinkingScreen();
        Shown(level.Blink);
        Engine.Run(1.6f);
        Hidden(level.Blink);
        level.Manager.GameOver();
        Shown(level.Manager.gameOverPanel);
    }
}
