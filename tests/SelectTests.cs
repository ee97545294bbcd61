/*
 * Drives the car and road selection screens: browsing with prew, next and swipes, the unlock
 * rules, what leaving a screen saves, starting a race from it, and gem upgrades and purchases.
 * Paying.answerPaid decides the purchase answer; it is set after Launch, which resets statics, and
 * when left false the purchase fails. Offline launches get a network alert instead of a purchase
 * request. Camera positions and drawn labels show which car or road is current.
 */
using System;
using UnityEngine;
using Xunit;
using Paying = com.game.android.AndTrack;

public class SelectTests
{
    /// <summary>
    /// Opens the car screen and moves to car 1, the first car after the one shown at start.
    /// </summary>
    private const string firstCar = "frames 2\ntap homepage_btn_car\nframes 2\ntap next\nframes 1";

    private static string FutureGift()
    {
        // A gift time a day ahead keeps the daily gift from being due during the test.
        return "giftTime=" + DateTime.Now.AddDays(1).ToBinary();
    }

    private static float CameraX(string screen)
    {
        return GameObject.Find(screen).transform.position.x;
    }

    [Fact]
    public void CarScreenBrowsesFiveCarsAndWraps()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            game.Do("frames 2\ntap homepage_btn_car\nframes 2\ntap prew");
            // prew from the first car wraps to the last one.
            Assert.Equal(2777.87f, CameraX("SelectMotoScene"), 2);
            // The PorEff object sits at the same x as the tractor model.
            Assert.Equal(GameObject.Find("TractorMdl").transform.position.x, GameObject.Find("PorEff").transform.position.x);
            // Two next taps from the last car wrap to car 1, whose lock text is shown.
            string screen = game.Do("tap next\ntap next\nframes 1\ndump");
            Assert.Contains("Ferrari LAFERRARI", screen);
            Assert.Contains("Total Miles: 50\\nOr  Purchase $0.99 to unlock", screen);
            Assert.Contains("Lamborghini", game.Do("swipe 200 500 500 500\nframes 1\ndump"));
        }
    }

    [Fact]
    public void BackAndEscapeSaveTheCarOnlyWhenUnlocked()
    {
        using (Game game = new Game())
        {
            // carLock=4 unlocks car 3: the unlock theory shows carLock=1 unlocking car 1 and
            // carLock=2 not, so car i reads bit i-1.
            game.Save("carLock=4");
            game.Launch();
            // The first visit goes two cars ahead to car 2, which is locked, so Escape leaves
            // currentMotor at 0 and still returns to the home camera.
            string output = game.Do("frames 2\ntap homepage_btn_car\nframes 2\ntap next\ntap next\nframes 1\nkey Escape\nframes 1");
            Assert.Equal("0", game.SavedValue("currentMotor"));
            Assert.True(ScenesInit.UICamera.active);
            // The second visit reopens on car 2, next reaches the unlocked car 3, and Back saves 3
            // and reports it to the platform.
            output = game.Do("tap homepage_btn_car\nframes 1\ntap next\nframes 1\ntap backBtn\nframes 1");
            Assert.Equal("3", game.SavedValue("currentMotor"));
            Assert.Contains("platform: car unlocked racingcar.car3 1", output);
            Assert.True(ScenesInit.UICamera.active);
        }
    }

    [Fact]
    public void StartFromTheCarScreenLoadsTheRaceTwoSecondsLater()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            // Start plays the selection clip and saves car 0; after 50 frames the race has not
            // loaded, and 15 frames later it has, with moto000 as the car.
            string output = game.Do("frames 2\ntap homepage_btn_car\nframes 2\ntap selectecar_btn_start\nframes 50");
            Assert.Contains("audio: play selectmoto once", output);
            Assert.Equal("0", game.SavedValue("currentMotor"));
            Assert.Equal(0, ScenesInit.mode);
            game.Do("frames 15");
            Assert.Equal(1, ScenesInit.mode);
            Assert.Equal("moto000_full(Clone)", CameraScript.moto.name);
            Assert.True(CameraScript.moto.active);
        }
    }

    [Fact]
    public void UnpaidCarPurchaseShowsTheFailedAlertAndOkRestores()
    {
        using (Game game = new Game())
        {
            game.Launch();
            // Online and unpaid, the car 1 purchase reaches the platform and fails.
            string output = game.Do(firstCar + "\ntap selectecar_btn_unlock\nframes 1\ndump");
            Assert.Contains("platform: purchase racingcar.car1", output);
            Assert.Contains("Purchase failed!", output);
            // OK closes the alert; the unlock button remains and carLock stays 0.
            string screen = game.Do("tap alert_btn_ok\nframes 1\ndump");
            Assert.DoesNotContain("alert_bg", screen);
            Assert.Contains("button selectecar_btn_unlock", screen);
            Assert.Equal("0", game.SavedValue("carLock"));
        }
    }

    [Fact]
    public void OfflineCarPurchaseShowsTheNetworkAlert()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            string output = game.Do(firstCar + "\ntap selectecar_btn_unlock\nframes 1\ndump");
            // Offline, the alert appears before any purchase is asked of the platform.
            Assert.Contains("Network unavailable!", output);
            Assert.DoesNotContain("platform: purchase", output);
        }
    }

    [Fact]
    public void PaidCarPurchaseSavesTheLock()
    {
        using (Game game = new Game())
        {
            game.Launch();
            // Set after Launch so its reset does not clear it.
            Paying.answerPaid = true;
            Assert.Contains("Purchase succeeded!", game.Do(firstCar + "\ntap selectecar_btn_unlock\nframes 1\ndump"));
            Assert.Equal("1", game.SavedValue("carLock"));
            Assert.Contains("button selectecar_btn_start", game.Do("tap alert_btn_ok\nframes 1\ndump"));
        }
    }

    [Fact]
    public void UpgradeSpendsGiftGemsFirstAndTheLevelsAreSaved()
    {
        using (Game game = new Game())
        {
            // playTime=180000 unlocks car 1 (see the unlock theory), and the upgrade screen shows
            // 1 gift gem plus 5 gems as 6.
            game.Save("playTime=180000", FutureGift(), "giftGemAmount=1", "gemAmount=5");
            game.Launch("--offline");
            Assert.Contains("label \"6\"", game.Do(firstCar + "\ntap selectecar_btn_upgrade\nframes 1\ndump"));
            // The first level is paid with the gift gem, leaving the 5 gems untouched.
            game.Do("tap buy_btn_buy\nframes 1");
            Assert.Equal("0", game.SavedValue("giftGemAmount"));
            Assert.Equal("5", game.SavedValue("gemAmount"));
            // The second level costs 2 gems, 5 down to 3, and car 1's entry in the saved list
            // becomes 2.
            game.Do("tap buy_btn_buy\nframes 1");
            Assert.Equal("3", game.SavedValue("gemAmount"));
            Assert.Equal("0,2,0,0,0", game.SavedValue("carUpdateLevel"));
            game.Launch("--offline");
            string screen = game.Do(firstCar + "\ntap selectecar_btn_upgrade\nframes 1\ndump");
            // Splitting on the texture name gives one more piece than its count, so 3 pieces mean
            // two lit level marks after the relaunch.
            Assert.Equal(2, screen.Split(new[] { "texture upgrade_show_on" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("+2%", screen);
        }
    }

    [Fact]
    public void TooFewGemsOpenTheShopWhoseUnpaidAnswerShowsTheFailedAlert()
    {
        using (Game game = new Game())
        {
            game.Save("playTime=180000");
            game.Launch();
            // With no gems, buy opens the shop, which shows the $29.99 label.
            string screen = game.Do("frames 90\ntap homepage_btn_car\nframes 2\ntap next\nframes 1\ntap selectecar_btn_upgrade\nframes 1\ntap buy_btn_buy\nframes 1\ndump");
            Assert.Contains("texture buy_bg", screen);
            Assert.Contains("label \"$29.99\"", screen);
            // The tap at 580,875 asks for the gem500 pack, which fails unpaid; OK then returns to
            // the saveme_bg screen.
            string output = game.Do("tap 580 875\nframes 1\ndump");
            Assert.Contains("platform: purchase racingcar.gem500", output);
            Assert.Contains("Purchase failed!", output);
            Assert.Contains("texture saveme_bg", game.Do("tap alert_btn_ok\nframes 1\ndump"));
        }
    }

    [Fact]
    public void PaidGemPurchaseAddsThePacksGems()
    {
        using (Game game = new Game())
        {
            game.Save("playTime=180000");
            game.Launch();
            Paying.answerPaid = true;
            // Paid, the pack bought by the tap at 580,575 raises gems from 0 to 25 and leaves
            // carLock alone.
            string output = game.Do(firstCar + "\ntap selectecar_btn_upgrade\nframes 1\ntap buy_btn_buy\nframes 1\ntap 580 575\nframes 1\ndump");
            Assert.Contains("Purchase succeeded!", output);
            Assert.Equal("25", game.SavedValue("gemAmount"));
            Assert.Equal("0", game.SavedValue("carLock"));
        }
    }

    [Fact]
    public void RoadScreenBrowsesFourRoadsAndWraps()
    {
        using (Game game = new Game())
        {
            game.Launch("--offline");
            game.Do("frames 2\ntap homepage_btn_road\nframes 2\ntap prew");
            // prew from the first road wraps to the last one.
            Assert.Equal(-2837.268f, CameraX("SelectRoadScene"), 2);
            string screen = game.Do("tap next\ntap next\nframes 1\ndump");
            Assert.Contains("Road of Fury", screen);
            // Two next taps wrap to road 1 and its lock text, and the right-to-left swipe then
            // moves the camera to another road's x.
            Assert.Contains("Or Best Score: 30000\\nOr Purchase $2.99 to unlock", screen);
            game.Do("swipe 500 500 200 500");
            Assert.Equal(-2789.355f, CameraX("SelectRoadScene"), 2);
        }
    }

    /// <summary>
    /// Car 1 unlocks at a playTime of 180000 or lock bit 1, road 1 at 288000, a best score of 30000
    /// or lock bit 1; one step below each, or only the next bit, keeps it locked.
    /// </summary>
    [Theory]
    [InlineData("homepage_btn_car", "playTime=180000", true)]
    [InlineData("homepage_btn_car", "playTime=179000", false)]
    [InlineData("homepage_btn_car", "carLock=1", true)]
    [InlineData("homepage_btn_car", "carLock=2", false)]
    [InlineData("homepage_btn_road", "playTime=288000", true)]
    [InlineData("homepage_btn_road", "userdata=30000", true)]
    [InlineData("homepage_btn_road", "roadLock=1", true)]
    [InlineData("homepage_btn_road", "playTime=287000", false)]
    [InlineData("homepage_btn_road", "userdata=29999", false)]
    [InlineData("homepage_btn_road", "roadLock=2", false)]
    public void FirstCarOrRoadUnlocksByMilesBestScoreOrItsLockBit(string screen, string saved, bool unlocked)
    {
        using (Game game = new Game())
        {
            game.Save(saved);
            game.Launch("--offline");
            string drawn = game.Do("frames 2\ntap " + screen + "\nframes 2\ntap next\nframes 1\ndump");
            Assert.Equal(unlocked, drawn.Contains("button selectecar_btn_start"));
            Assert.Equal(!unlocked, drawn.Contains("button selectecar_btn_unlock"));
        }
    }

    [Theory]
    [InlineData("key Escape")]
    [InlineData("tap backBtn")]
    public void RoadBackAndEscapeSaveOnlyAnUnlockedRoad(string leave)
    {
        using (Game game = new Game())
        {
            game.Save("userdata=30000");
            game.Launch("--offline");
            // userdata=30000 unlocks road 1, so leaving saves it.
            game.Do("frames 2\ntap homepage_btn_road\nframes 2\ntap next\nframes 1\n" + leave + "\nframes 1");
            Assert.Equal("1", game.SavedValue("currentRoad"));
            // The screen reopens on road 1; next reaches the locked road 2, and leaving keeps 1.
            game.Do("tap homepage_btn_road\nframes 1\ntap next\nframes 1\n" + leave + "\nframes 1");
            Assert.Equal("1", game.SavedValue("currentRoad"));
            Assert.True(ScenesInit.UICamera.active);
            // The last road, once unlocked, is kept too.
            game.Save("userdata=150000");
            // Save replaced the whole file, and 150000 unlocks the last road, reached by wrapping
            // back with prew, so 3 is saved.
            game.Launch("--offline");
            game.Do("frames 2\ntap homepage_btn_road\nframes 2\ntap prew\nframes 1\n" + leave + "\nframes 1");
            Assert.Equal("3", game.SavedValue("currentRoad"));
        }
    }

    [Fact]
    public void StartFromTheRoadScreenLoadsTheRace()
    {
        using (Game game = new Game())
        {
            game.Save("userdata=30000");
            game.Launch("--offline");
            // Start saves road 1 and the race is loaded within 65 frames.
            game.Do("frames 2\ntap homepage_btn_road\nframes 2\ntap next\nframes 1\ntap selectecar_btn_start\nframes 65");
            Assert.Equal("1", game.SavedValue("currentRoad"));
            Assert.Equal(1, ScenesInit.mode);
        }
    }

    [Fact]
    public void RoadPurchaseUnpaidFailsAndPaidSavesTheLockAndTellsAnalytics()
    {
        using (Game game = new Game())
        {
            game.Launch();
            string opening = "frames 2\ntap homepage_btn_road\nframes 2\ntap next\nframes 1\ntap selectecar_btn_unlock\nframes 1\ndump";
            string output = game.Do(opening);
            Assert.Contains("platform: purchase racingcar.road1", output);
            Assert.Contains("Purchase failed!", output);
            // The relaunch clears answerPaid again, so it is set afterwards; the paid attempt also
            // sends a Purchase analytics event and saves roadLock=1.
            game.Launch();
            Paying.answerPaid = true;
            output = game.Do(opening);
            Assert.Contains("Purchase succeeded!", output);
            Assert.Contains("analytics: Purchase productId=racingcar.road1", output);
            Assert.Equal("1", game.SavedValue("roadLock"));
        }
    }
}
