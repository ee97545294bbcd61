/*
 * Checks what a launch does on its own: the home menu is drawn in English by default, "--lang
 * Chinese" switches the resource path to CN/ and keeps it on later screens, and the launch counter
 * carries over from one launch to the next through the save file.
 */
using Xunit;

public class LaunchTests
{
    [Fact]
    public void FirstLaunchDrawsTheHomeMenuInEnglish()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            string screen = game.Do("frames 2\ndump");
            foreach (string drawn in new[] { "texture homepage_bg", "texture homepage_logo", "button homepage_btn_play", "button homepage_btn_high",
                "button homepage_btn_car", "button homepage_btn_road", "button homepage_btn_rate", "button homepage_btn_sound_on", "button freecell" })
            {
                Assert.Contains(drawn, screen);
            }
            Assert.Equal("EN/", GUILanguage.resourcePath);
        }
    }

    [Fact]
    public void ChineseSystemKeepsChineseOnEveryScreen()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline", "--lang", "Chinese");
            game.Do("frames 2");
            Assert.Equal("CN/", GUILanguage.resourcePath);
            Assert.Contains("末日怒火", game.Do("tap homepage_btn_road\nframes 1\ntap next\nframes 1\ndump"));
        }
    }

    [Fact]
    public void SecondLaunchReadsWhatTheFirstSaved()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            game.Do("frames 2");
            // Each launch adds one to runTime, so the second launch reads the 1 the first saved
            // and reaches 2.
            Assert.Equal(1, Common.runTime);
            game.Launch("--offline");
            game.Do("frames 2");
            Assert.Equal(2, Common.runTime);
        }
    }
}
