/*
 * Exercises the home screen end to end: each test builds a Game, launches it with its own
 * temporary data folder, drives it with text commands and checks the console text printed
 * meanwhile, the screen dump, the key=value save file and the game's static fields. Tests that
 * open a Server and launch without "--offline" let the game fetch its remote files, while the rest
 * stay offline. Relaunching the same Game keeps the data folder but resets statics, so a second
 * launch sees only what the first one saved. Two theories call game methods directly instead of
 * driving the screen.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class HomeTests
{
    [Fact]
    public void PlayStartsTheRace()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // Two frames let the home screen draw before the tap, and one more frame lets the
            // switch to the race take effect before the checks.
            string output = game.Do("frames 2\ntap homepage_btn_play\nframes 1");
            // Mode 1 is the race; the menu test in RaceTests sees mode 0 again once back home.
            Assert.Equal(1, ScenesInit.mode);
            Assert.True(ScenesInit.gameCamera.active && ScenesInit.gameComponent.enabled && ScenesInit.dashBoard.enabled && ScenesInit.gameInfo.enabled);
            Assert.True(CameraScript.moto.active);
            Assert.False(ScenesInit.UICamera.active);
            // The banner and audio lines come from the console text Do captured, not from a screen
            // dump.
            Assert.Contains("platform: banner shown", output);
            Assert.Contains("audio: stop", output);
        }
    }

    [Fact]
    public void HighScoresShowTenRowsWithThePlayersBestAndClose()
    {
        using (Game game = new Game())
        using (new Server())
        {
            // The saved best score must come back as the player's own row among the ten.
            game.Save("userdata=12000");
            game.Launch("--offline");
            // The rows appear only after real time passes, so DumpOnce repeats 0.2 s waits until
            // the player's label is drawn; the tap's own output is prepended and does not change
            // the check.
            string screen = game.Do("frames 2\ntap homepage_btn_high") + game.DumpOnce("label \"You\"");
            RankUI rank = ScenesInit.homepage.rankUI;
            Assert.Equal(10, rank.rankData.Count);
            RankModel player = rank.rankData.Find(row => row.isPlayer);
            Assert.Equal(12000, player.score);
            Assert.Contains("label \"You\"", screen);
            // Tapping back removes the ranking background from the next dump.
            Assert.DoesNotContain("texture rankBg", game.Do("tap rankBack\nframes 1\ndump"));
        }
    }

    [Fact]
    public void HighScoresWithoutNetworkShowNoRows()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // With no Server and offline, two seconds of waiting still bring no rows: only the
            // back button is drawn and no label at all.
            string screen = game.Do("frames 2\ntap homepage_btn_high\nwait 2\ndump");
            Assert.Contains("button rankBack", screen);
            Assert.DoesNotContain("label", screen);
        }
    }

    [Fact]
    public void RateUsOpensTheStore()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // OpenURL is printed on the console, so the store link is found in Do's output.
            Assert.Contains("OpenURL: market://details?id=com.melrarel.games.racingcar", game.Do("frames 2\ntap homepage_btn_rate"));
        }
    }

    [Fact]
    public void RatePromptOnTheTenthLaunchUntilRated()
    {
        using (Game game = new Game())
        {
            // A saved launch count of 10 brings up the rating prompt on this launch.
            game.Save("runTime=10");
            game.Launch("--offline");
            Assert.Contains("texture bg_rating", game.Do("frames 2\ndump"));
            // OK opens the store and saves isRate=1, the flag the last launch relies on.
            Assert.Contains("OpenURL: market://", game.Do("tap btn_ok"));
            Assert.Equal("1", game.SavedValue("isRate"));
            // Cancel closes the prompt.
            Assert.DoesNotContain("bg_rating", game.Do("tap btn_cancle\nframes 1\ndump"));
            // The file is replaced with a due count of 30 plus isRate=1, so this launch shows that
            // the rated flag keeps the prompt away even on a due count.
            File.WriteAllText(Path.Combine(game.data, "savedata.txt"), "runTime=30\nisRate=1\n");
            game.Launch("--offline");
            Assert.DoesNotContain("bg_rating", game.Do("frames 2\ndump"));
        }
    }

    [Fact]
    public void SoundToggleIsSavedAndTheMusicFollows()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // Tapping the on button stops the music, swaps to the off button and saves isMusic=0.
            string output = game.Do("frames 2\ntap homepage_btn_sound_on\nframes 1\ndump");
            Assert.Contains("audio: stop", output);
            Assert.Contains("button homepage_btn_sound_off", output);
            Assert.Equal("0", game.SavedValue("isMusic"));
            // The relaunch reads isMusic=0, so the home screen starts with the off button and the
            // music stopped.
            game.Launch("--offline");
            output = game.Do("frames 2\ndump");
            Assert.Contains("button homepage_btn_sound_off", output);
            Assert.Contains("audio: stop", output);
            // Tapping off turns the music back on with the looped home track.
            Assert.Contains("audio: play homepage looped", game.Do("tap homepage_btn_sound_off"));
            // A playMusic message naming selectmoto plays that clip once.
            Assert.Contains("audio: play selectmoto once", game.Do("send playMusic GameStart selectmoto"));
        }
    }

    [Fact]
    public void DailyGiftBlinksGivesTwoGiftsAndWaitsADay()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // The gift icon alternates between two textures: the first is drawn after two frames,
            // the second six frames later.
            Assert.Contains("texture homepage_btn_liwu @", game.Do("frames 2\ndump"));
            Assert.Contains("texture homepage_btn_liwu_2 @", game.Do("frames 6\ndump"));
            // The tap at 700,470 opens the gift screen with its rocket icon.
            string screen = game.Do("tap 700 470\nframes 1\ndump");
            Assert.Contains("texture homepage_jiangli_bg", screen);
            Assert.Contains("texture homepage_icon_daodan", screen);
            // The rocket amount is both saved and shown as a label; for gems and nitro only a
            // positive sum is checked.
            Assert.Equal(Common.giftRocketCount.ToString(), game.SavedValue("giftRocketAmount"));
            Assert.Contains("label \"x " + Common.giftRocketCount + "\"", screen);
            Assert.True(Common.giftGemCount + Common.giftNitroCount > 0);
            Assert.DoesNotContain("homepage_jiangli_bg", game.Do("tap homepage_btn_close\nframes 1\ndump"));
            // A relaunch within the day draws neither gift texture, even eight frames in.
            game.Launch("--offline");
            Assert.DoesNotContain("homepage_btn_liwu", game.Do("frames 8\ndump"));
        }
    }

    [Fact]
    public void EscapeClosesAnOpenScreenFirstThenOpensTheQuitScreen()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // The gift screen is opened and Escape pressed once; that Escape must close it without
            // opening the quit screen.
            game.Do("frames 2\ntap 700 470\nkey Escape\nframes 1");
            string screen = game.Do("dump");
            Assert.DoesNotContain("homepage_jiangli_bg", screen);
            Assert.DoesNotContain("bg_quit", screen);
            // A second Escape, with nothing open, brings up the quit screen.
            Assert.Contains("texture bg_quit", game.Do("key Escape\nframes 1\ndump"));
            // Try opens another game's store page.
            Assert.Contains("OpenURL: market://details?id=com.melrarel.games.stuntracing", game.Do("tap button_try"));
            // Exit prints Quit on the console; cancel then closes the screen.
            Assert.Contains("Quit", game.Do("tap button_exit"));
            Assert.DoesNotContain("bg_quit", game.Do("tap button_cancel\nframes 1\ndump"));
        }
    }

    /// <summary>
    /// The second case adds an entry for another game after the matching one, which must not stop
    /// the notice.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData("<update versioncode=\"9\" title=\"Other game\" link=\"market://details?id=com.example.other\" description=\"o\" />")]
    public void UpdateNoticeShowsAndIsPostponedADay(string laterEntry)
    {
        using (Game game = new Game())
        using (new Server("update/gto_racing_google_en_update.xml", "<aeconfig><update versioncode=\"8\" title=\"New version\" "
            + "link=\"market://details?id=com.melrarel.games.racingcar\" description=\"Update now!\" />" + laterEntry + "</aeconfig>"))
        {
            // Without --offline the update file is fetched from the Server, and DumpOnce waits for
            // its title.
            game.Launch();
            string screen = game.DumpOnce("label \"New version\"");
            Assert.Contains("label \"New version\"", screen);
            Assert.Contains("Update now!", screen);
            Assert.Contains("OpenURL: market://details?id=com.melrarel.games.racingcar", game.Do("tap button_try"));
            // Following the link saves isUpdateDisplay=0 and postpones the notice, so the relaunch
            // draws no update background.
            Assert.Equal("0", game.SavedValue("isUpdateDisplay"));
            game.Launch();
            Assert.DoesNotContain("update_bg", game.Do("frames 2\nwait 1\ndump"));
        }
    }

    [Fact]
    public void PromoImagesReplaceTheDefaultIcons()
    {
        using (Game game = new Game())
        using (new Server())
        {
            // An update time a day ahead keeps the update notice from being due (see the gift and
            // update theory), leaving the promos on screen.
            game.Save("updateDisplayTime=" + DateTime.Now.AddDays(1).ToBinary());
            game.Launch();
            // The downloaded promo image, written as promo.png in the data folder, is drawn as a
            // 165x225 button at the origin.
            Assert.Contains("button (165x225) @ 0,0", game.DumpOnce("button (165x225) @ 0,0"));
            Assert.True(File.Exists(Path.Combine(game.data, "promo.png")));
            // A tap inside that button opens the promo's link.
            Assert.Contains("OpenURL: market://details?id=com.example.promo", game.Do("tap 80 100"));
            // The quit screen opened by Escape draws a 346x200 button.
            Assert.Contains("button (346x200)", game.Do("key Escape\nframes 1\ndump"));
            // Cancel, play a race, pause it and go back to the menu; the promo must still be drawn
            // when the home screen returns.
            game.Do("tap button_cancel\nframes 1\ntap homepage_btn_play\nframes 5\nkey Escape\nframes 2\ntap menuBtn");
            Assert.Contains("button (165x225) @ 0,0", game.Do("frames 3\ndump"));
        }
    }

    [Fact]
    public void ResetMessageClearsCarRoadAndUser()
    {
        using (Game game = new Game())
        {
            game.Save("currentMotor=2", "currentRoad=1", "currentUser=Bob");
            game.Launch("--offline");
            // The updateData message resets the saved car and road to 0 and the user to an empty
            // string.
            game.Do("frames 2\nsend HomePageUI Message updateData");
            Assert.Equal("0", game.SavedValue("currentMotor"));
            Assert.Equal("0", game.SavedValue("currentRoad"));
            Assert.Equal("", game.SavedValue("currentUser"));
        }
    }

    [Theory]
    [InlineData(10, true)]
    [InlineData(30, true)]
    [InlineData(60, true)]
    [InlineData(100, true)]
    [InlineData(150, true)]
    [InlineData(0, false)]
    [InlineData(20, false)]
    [InlineData(31, false)]
    [InlineData(90, false)]
    public void RatePromptLaunchCounts(int launches, bool due)
    {
        // isRateDisplay is private, so reflection fetches it; it runs on a GUIHomepage built
        // directly, with no launch.
        MethodInfo isRateDisplay = typeof(GUIHomepage).GetMethod("isRateDisplay", BindingFlags.Instance | BindingFlags.NonPublic);
        // Due counts are 10, 30, 60, 100 and 150; counts such as 0, 20, 31 and 90 are not due.
        Assert.Equal(due, isRateDisplay.Invoke(new GUIHomepage(), new object[] { launches }));
    }

    [Theory]
    [InlineData(-1, 1)]
    [InlineData(1, 0)]
    [InlineData(0, 1)]
    public void GiftAndUpdateAreDueOnceTheirSavedTimeHasPassed(int daysFromNow, int due)
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // Times are stored as DateTime.ToBinary strings; daysFromNow 0 gives an empty saved
            // time, which is due just like a past time, while a time a day ahead is not.
            string time = daysFromNow == 0 ? string.Empty : DateTime.Now.AddDays(daysFromNow).ToBinary().ToString();
            // Set after Launch, which resets statics, so a 1 afterwards can only come from isGift.
            Common.isGiftUsed = 0;
            Common.giftTime = time;
            GiftConfig.isGift();
            Assert.Equal(due, Common.isGiftUsed);
            DataHandler data = new DataHandler();
            // The update flag is cleared and given the same time, and IsUpdateDisPlay must then
            // set it to the expected due value.
            data.SaveIsUpdateDisplay(0);
            data.saveUpdateDisplayTime(time);
            IsUpdateConfig.IsUpdateDisPlay();
            Assert.Equal(due, data.GetValueFromHashTable(ItemKeys.isUpdateDisplay.ToString()));
        }
    }

    [Theory]
    [InlineData("7", "market://details?id=com.melrarel.games.racingcar")]
    [InlineData("8", "market://details?id=com.example.other")]
    public void NoUpdateScreenForAnOlderVersionOrAnotherGamesLink(string versionCode, string link)
    {
        using (Game game = new Game())
        using (new Server("update/gto_racing_google_en_update.xml",
            "<aeconfig><update versioncode=\"" + versionCode + "\" title=\"New version\" link=\"" + link + "\" description=\"d\" /></aeconfig>"))
        {
            game.Launch();
            Assert.DoesNotContain("update_bg", game.Do("frames 2\nwait 1\ndump"));
        }
    }

    [Fact]
    public void PromoFilesStayInsideTheDataFolder()
    {
        // The promo name tries to step out of the data folder.
        using (Game game = new Game())
        using (new Server("recommand/recommand_en.xml",
            "<aeconfig><recommand name=\"../escaped\" icon=\"http://updates.example/a.png\" icon2=\"http://updates.example/b.png\" url=\"u\" /></aeconfig>"))
        {
            game.Launch();
            game.Do("frames 2\nwait 1");
            // No escaped.png may appear beside the data folder, and the default icon stays drawn.
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(game.data), "escaped.png")));
            Assert.Contains("button freecell", game.Do("dump"));
        }
    }

    [Fact]
    public void APromoImageCutOffMidwayLeavesNoFileAndTheOtherIsStillFetched()
    {
        // Port 0 lets the system pick a free loopback port, read back below to build the icon URL.
        TcpListener dropping = new TcpListener(IPAddress.Loopback, 0);
        dropping.Start();
        // The thread serves one request: it promises 5000 bytes, sends 2500, waits, then closes
        // with zero linger, which resets the connection mid-body.
        new Thread(() =>
        {
            using (Socket client = dropping.AcceptSocket())
            {
                client.Receive(new byte[4096]);
                client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5000\r\n\r\n" + new string('x', 2500)));
                Thread.Sleep(300);
                client.LingerState = new LingerOption(true, 0);
            }
        }) { IsBackground = true }.Start();
        using (Game game = new Game())
        using (new Server("recommand/recommand_en.xml", "<aeconfig><recommand name=\"promo\" icon=\"http://127.0.0.1:"
            + ((IPEndPoint)dropping.LocalEndpoint).Port + "/a.png\" icon2=\"http://updates.example/b.png\" url=\"u\" /></aeconfig>"))
        {
            // The wait of 1.5 s of real time lets both downloads run.
            game.Launch();
            game.Do("frames 2\nwait 1.5");
            // The cut-off icon leaves no promo.png, yet icon2 is still written as promo2.png.
            Assert.False(File.Exists(Path.Combine(game.data, "promo.png")));
            Assert.True(File.Exists(Path.Combine(game.data, "promo2.png")));
        }
        // The listener is stopped only after the Game and Server have been disposed.
        dropping.Stop();
    }
}
