/*
 * Starts a race from the home screen and checks the pause menu, the race's triggers and its
 * per-frame cleanup. Racing saves the given lines, launches offline and taps Play, and the caller
 * disposes the returned Game. Triggers are fired with "trigger" commands naming two objects, and
 * results are read from statics and from scene objects found by name.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Two frames for the home screen, Play, then two frames so the race objects exist before a
    /// test looks them up.
    /// </summary>
    private const string race = "frames 2\ntap homepage_btn_play\nframes 2";

    private static Game Racing(params string[] saved)
    {
        Game game = new Game();
        game.Save(saved);
        game.Launch("--offline");
        game.Do(race);
        return game;
    }

    [Fact]
    public void EscapeOpensThePauseMenuWhoseSoundAndVibrationFlip()
    {
        using (Game game = Racing())
        {
            // Escape pauses the race; sound and vibration each flip off and swap their button, and
            // only sound is checked in the save file.
            Assert.Contains("button menuBtn", game.Do("key Escape\nframes 1\ndump"));
            Assert.True(CameraScript.isPause);
            Assert.Contains("button soundOnBtn", game.Do("tap soundBtn\nframes 1\ndump"));
            Assert.False(Common.isMusic);
            Assert.Equal("0", game.SavedValue("isMusic"));
            Assert.Contains("button vibrationOnBtn", game.Do("tap vibrationBtn\nframes 1\ndump"));
            Assert.False(Common.isVibrat);
        }
    }

    [Fact]
    public void ResumeClosesThePauseMenu()
    {
        using (Game game = Racing())
        {
            Assert.DoesNotContain("pauseBg", game.Do("key Escape\nframes 1\ntap resumeBtn\nframes 1\ndump"));
            Assert.False(CameraScript.isPause);
        }
    }

    [Fact]
    public void MenuGoesHomeAndReplayStartsTheRaceAgain()
    {
        using (Game game = Racing())
        {
            // Menu returns to mode 0, draws the home screen again and hides the banner.
            string output = game.Do("key Escape\nframes 1\ntap menuBtn\nframes 2\ndump");
            Assert.Equal(0, ScenesInit.mode);
            Assert.Contains("button homepage_btn_play", output);
            Assert.Contains("platform: banner hidden", output);
            // Replay from a second pause restarts the race unpaused.
            game.Do(race + "\nkey Escape\nframes 1\ntap replayBtn\nframes 2");
            Assert.Equal(1, ScenesInit.mode);
            Assert.True(CameraScript.moto.active);
            Assert.False(CameraScript.isPause);
            Assert.DoesNotContain("pauseBg", game.Do("dump"));
        }
    }

    [Fact]
    public void SpeedUpHoleSpeedsUpTheSpawnedCarAndRaisesTheLevel()
    {
        using (Game game = Racing("currentMotor=2"))
        {
            Car car = GameObject.Find("moto002_full(Clone)").GetComponent<Car>();
            // A speed-up hole touched by the road block changes nothing; touched by the saved car,
            // moto002, it sets the speed-up flag, raises the level to 1 and sets that car's speed
            // to 30.
            game.Do("trigger SpeedUpHole RoadBlock");
            Assert.False(GameInfo.isSpeedup);
            game.Do("trigger SpeedUpHole moto002_full(Clone)");
            Assert.True(GameInfo.isSpeedup);
            Assert.Equal(30f, car.speed);
            Assert.Equal(1, CameraScript.gameLevel);
        }
    }

    [Fact]
    public void SpeedUpHoleForACarIndexOutsideTheFiveSendsNothing()
    {
        using (Game game = Racing())
        {
            // Set after the race starts, so the spawned car is still moto000; index 5 lies outside
            // cars 0 to 4, so the flag and level still change but the car keeps a speed of 20.
            Common.currentMotor = 5;
            game.Do("trigger SpeedUpHole moto000_full(Clone)");
            Assert.True(GameInfo.isSpeedup);
            Assert.Equal(1, CameraScript.gameLevel);
            Assert.Equal(20f, CameraScript.moto.GetComponent<Car>().speed);
        }
    }

    [Fact]
    public void EnteringASectionShowsItAndTheNextOnly()
    {
        using (Game game = Racing())
        {
            // Entering section 3 leaves only sections 3 and 4 in the scene.
            game.Do("trigger RoadTrigger3 moto000_full(Clone)");
            for (int i = 1; i <= 6; i++) Assert.Equal(i == 3 || i == 4, GameObject.Find("Section" + i) != null);
            // With the intohole7 tag, entering trigger 5 does not bring section 5 in.
            GameObject.Find("RoadTrigger5").tag = "intohole7";
            game.Do("trigger RoadTrigger5 moto000_full(Clone)");
            Assert.Null(GameObject.Find("Section5"));
        }
    }

    [Fact]
    public void BlockFarBehindTheCarIsSwitchedOffAndGoes()
    {
        using (Game game = Racing())
        {
            GameObject block = GameObject.Find("RoadBlock");
            // After 100 frames the block is still drawn; 10 frames later it is more than 30 units
            // behind the car, so it is hidden, its collider is off and the level textures are
            // gone, and 31 further frames remove it.
            game.Do("frames 100");
            Assert.True(block.renderer.enabled);
            Assert.NotNull(GameObject.Find("levelTexture"));
            game.Do("frames 10");
            Assert.True(Car.currentPostion.z - block.transform.position.z > 30);
            Assert.False(block.renderer.enabled);
            Assert.False(block.collider.enabled);
            Assert.Null(GameObject.Find("levelTexture"));
            Assert.Null(GameObject.Find("addGreenNomalTexture"));
            game.Do("frames 31");
            Assert.Null(GameObject.Find("RoadBlock"));
        }
    }

    [Fact]
    public void CrashHoldsTheBlockAtTheCarsHeightAndDestroysIt()
    {
        using (Game game = Racing())
        {
            GameObject block = GameObject.Find("RoadBlock");
            // The block is lifted to y 3; the crash puts it back at the car's starting height,
            // turns off its collider but keeps it drawn, and 31 frames later removes it.
            block.transform.position = new Vector3(0, 3, 40);
            game.Do("trigger moto000_full(Clone) RoadBlock\nframes 1");
            Assert.True(Car.isCrash);
            Assert.Equal(Car.initCarY, block.transform.position.y);
            Assert.False(block.collider.enabled);
            Assert.True(block.renderer.enabled);
            game.Do("frames 31");
            Assert.Null(GameObject.Find("RoadBlock"));
        }
    }

    [Fact]
    public void GlowLightFollowsTheCameraPitch()
    {
        using (Game game = Racing())
        {
            // The glow light's z rotation is compared with 120 degrees to three decimal places.
            Assert.Equal(120f, GameObject.Find("GlowLight").transform.rotation.eulerAngles.z, 3);
        }
    }
}
