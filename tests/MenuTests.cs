/*
 * Checks the boot sequence and the main menu: start-up services and sign-in, the first screen and
 * level select, energy spent by opening a level and refilled over time or from a rewarded video,
 * and the leaderboard, share, analytics and decorative animations. PlayerPrefs and statics such as
 * energyPack.nextLevel are set first and Play.Reload then rebuilds the menu from them, so each
 * check starts from a known energy and timer state. Lines collects the energy icons shown on
 * screen.
 */
using System;
using System.Linq;
using ChartboostSDK;
using StandIn;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void BootSetsUpAdsAndSignInThenLoadsTheMenu()
    {
        // Starting with no scene runs the boot path, which logs one line per service before the
        // menu loads.
        Play.Start();
        foreach (var line in new[] { "[adbuddiz] publisher key set", "[adbuddiz] ads cached", "[unity ads] initialised", "[play games] activated", "[play games] player signed in" })
            Assert.Contains(line, Play.Log);
        Assert.Equal("Menu", Engine.Scene);
        Assert.Contains("TitleText: TRAFFIC", Play.Screen);
    }

    [Fact]
    public void TheFirstOpenIsCountedAndComingBackGoesToLevelSelect()
    {
        Play.Start("Menu");
        // The open counter rises once per launch. Coming back from a level leaves it at 1, goes
        // straight to level select and reports this to analytics.
        Assert.Equal(1, PlayerPrefs.GetInt("nrOfOpens"));
        Assert.Contains("[analytics] design Open number = 1", Play.Log);
        Play.Do("click Menu Play", "click Level1 openLevel", "wait 1.1", "click Score goToMenu", "wait 0.1");
        Assert.Equal("Menu", Engine.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("nrOfOpens"));
        Assert.Contains("[analytics] design Direct LVL Select", Play.Log);
        Assert.DoesNotContain("FirstScreen", Play.Screen);
        Assert.Contains("Level1: LEVEL 1", Play.Screen);
    }

    [Fact]
    public void PlayTweensTheFirstScreenAwayAndLevelSelectIn()
    {
        Play.Start("Menu");
        Assert.Contains("FirstScreen", Play.Screen);
        Assert.DoesNotContain("LevelSelect", Play.Screen);
        // After one second the tween has finished: the title sits at y 370 and its text is scaled
        // to 0.6.
        Play.Do("click Menu Play", "wait 1");
        Assert.DoesNotContain("FirstScreen", Play.Screen);
        Assert.Contains("LevelSelect", Play.Screen);
        Assert.Equal(370, GameObject.Find("Title").transform.position.y);
        Assert.Equal(0.6f, GameObject.Find("TitleText").transform.localScale.x, 3);
    }

    [Fact]
    public void LevelSelectShowsStarsAndLocks()
    {
        Play.Start("Menu");
        // Every level is saved as locked, with 2 stars for Level1 and 1 for Level2. Level1 still
        // opens, while Level2 stays locked despite its star, because unlocking follows the levels
        // array.
        PlayerPrefsX.SetBoolArray("levels", new bool[100]);
        PlayerPrefsX.SetIntArray("levelsStars", new[] { 2, 1 }.Concat(new int[98]).ToArray());
        Play.Reload("Menu");
        Play.Do("click Menu Play", "wait 1");
        var screen = Play.Screen.Split('\n').Select(l => l.Trim()).ToList();
        Assert.Equal(new[] { "Level1StarLeft", "Level1StarRight", "Level2StarMiddle", "Level2Lock", "Level3Lock" }, screen.Where(l => l.Contains("Star") || l.Contains("Lock")));
        Assert.Contains("Level1: LEVEL 1", screen);
        Assert.DoesNotContain("Level2: LEVEL 2", screen);
        // The level tables are zero-based, so index 2 is Level3 with a 45-second time.
        Assert.Equal("Level3", menuButtons.levelScenes[2]);
        Assert.Equal(45, menuButtons.tlevelTime[2]);
    }

    [Fact]
    public void OpeningALevelSpendsEnergyAndLoadsItASecondLater()
    {
        Play.Start("Menu");
        // The click spends energy at once, taking it to 4, and records the 30-second time. The
        // scene changes only about a second later.
        Play.Do("click Menu Play", "click Level1 openLevel", "wait 0.5");
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
        Assert.Equal(30, menuButtons._levelTime);
        Assert.Equal("Menu", Engine.Scene);
        Play.Do("wait 0.6");
        Assert.Equal("Level1", Engine.Scene);

        // With 0 energy, nothing loads and NoEnergy shows.
        Play.Reload("Menu", ("energyLevel", 0));
        Play.Do("click Level1 openLevel", "wait 1.5");
        Assert.Equal("Menu", Engine.Scene);
        Assert.Contains("NoEnergy: No energy left!", Play.Screen);
    }

    [Fact]
    public void EnergyLinesWaitingLabelAndRefill()
    {
        Play.Start("Menu");
        // Three energy with the next refill 100 seconds away gives three icons and Wait 1:40, or
        // 1:39 if a second passes.
        Play.Reload("Menu", ("energyLevel", 3), ("nextLevel", energyPack.timeStamp() + 100));
        Play.Do("click Menu Play", "wait 1");
        Assert.Equal(new[] { "Energy1", "Energy2", "Energy3" }, Lines());
        Assert.Matches("WaitTime: Wait 1:(40|39)", Play.Screen);

        // Once the due time has passed, one unit is added and the next refill is set 540 seconds
        // after the old due time, not after now. At 5, the cap here, nextLevel resets to 0 and the
        // waiting label goes away.
        var due = energyPack.nextLevel = energyPack.timeStamp() - 1;
        Play.Do("wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
        Assert.Equal(due + 540, PlayerPrefs.GetInt("nextLevel"));
        Assert.Equal(4, Lines().Length);

        energyPack.nextLevel = energyPack.timeStamp() - 1;
        Play.Do("wait 1");
        Assert.Equal(5, energyPack.energyLevel);
        Assert.Equal(0, energyPack.nextLevel);
        Assert.DoesNotContain("WaitTime", Play.Screen);

        // With energyUpdated raised, the menu shows all five icons within 2 seconds, starting from
        // 1, and lowers the flag again.
        Play.Reload("Menu", ("energyLevel", 1), ("nextLevel", energyPack.timeStamp() + 100));
        GoogleIABEventListener.energyUpdated = true;
        Play.Do("wait 2");
        Assert.Equal(5, Lines().Length);
        Assert.False(GoogleIABEventListener.energyUpdated);
    }

    /// <summary>
    /// Trims each screen line and keeps those starting with Energy, which gives one entry per
    /// energy icon.
    /// </summary>
    static string[] Lines() => Play.Screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Energy")).ToArray();

    [Fact]
    public void AReadyVideoGivesEnergyOnceInTheCooldown()
    {
        Play.Start();
        // A ready video adds one energy (3 to 4) and blocks videos for 420 seconds. A second click
        // in that window adds nothing and shows VideoUnavailable.
        Play.Reload("Menu", ("energyLevel", 3), ("nextLevel", energyPack.timeStamp() + 300));
        Play.Do("click EnergyPack showVideoAd");
        Assert.Contains("[unity ads] video shown", Play.Log);
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
        Assert.InRange(PlayerPrefs.GetInt("nextVideoAvailable") - energyPack.timeStamp(), 419, 420);

        Play.Do("click Menu Play", "click EnergyPack showVideoAd", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
        Assert.Contains("VideoUnavailable: Video unavailable", Play.Screen);
    }

    [Fact]
    public void WithoutAReadyVideoTheOtherNetworkRewardsOrFails()
    {
        Play.Start("Menu");
        Play.Reload("Menu", ("energyLevel", 3), ("nextLevel", energyPack.timeStamp() + 300));
        // Started straight at the menu instead of from boot, so the other network's rewarded video
        // plays. Audio is paused while it runs and resumes by 30.1 seconds.
        Play.Do("click Menu Play", "click EnergyPack showVideoAd");
        Assert.Contains("[chartboost] rewarded video played", Play.Log);
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
        Assert.True(AudioListener.pause);
        Play.Do("wait 30.1");
        Assert.False(AudioListener.pause);

        // With the cooldown cleared but no video available from either network, energy stays at 4,
        // audio is left playing and the unavailable notice shows.
        energyPack.nextVideoAvailable = 0;
        Chartboost.rewardedVideoAvailable = false;
        Play.Do("click EnergyPack showVideoAd", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
        Assert.False(AudioListener.pause);
        Assert.Contains("VideoUnavailable: Video unavailable", Play.Screen);
    }

    [Fact]
    public void LeaderboardSignsInFirstThenShows()
    {
        Play.Start("Menu");
        // The first click only signs in, and a second click shows the leaderboard. The Score panel
        // inside a level follows the same order.
        Play.Do("click Menu openLeaderboard");
        Assert.Contains("[play games] player signed in", Play.Log);
        Assert.DoesNotContain("leaderboard shown", Play.Log);
        Play.Do("click Menu openLeaderboard");
        Assert.Contains("[play games] leaderboard shown", Play.Log);

        Play.Level();
        Play.Do("click Score openLeaderboard");
        Assert.Contains("player signed in", Play.Log);
        Play.Do("click Score openLeaderboard");
        Assert.Contains("leaderboard shown", Play.Log);
    }

    [Fact]
    public void ShareOpensTheSharerWithTheStoreLink()
    {
        Play.Start("Menu");
        Play.Do("click Menu shareOnFacebook");
        Assert.Contains("[browser] open https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.example.trafficmadness", Play.Log);
    }

    [Fact]
    public void TheDesignButtonSendsItsName()
    {
        Play.Start("Menu");
        // The last word of the click step is passed as the argument, and the design event carries
        // it unchanged.
        Play.Do("click Menu Play", "wait 1", "click RateButton sendCustomDesign RateButton");
        Assert.Contains("[analytics] design RateButton", Play.Log);
    }

    [Fact]
    public void WindmillTurnsAndCameraSwings()
    {
        Play.Start("Menu");
        var wheel = GameObject.Find("WindmillWheel").transform;
        var before = wheel.localEulerAngles.z;
        Play.Do("wait 1");
        // The wheel turns 30 degrees in one second.
        Assert.Equal(30, wheel.localEulerAngles.z - before, 0);
        // The camera yaw is sampled every half second for 30 seconds. Its extremes must fall near
        // 61 and 94 degrees.
        var yaws = Enumerable.Range(0, 60).Select(_ => { Play.Do("wait 0.5"); return GameObject.Find("Main Camera").transform.localEulerAngles.y; }).ToList();
        Assert.InRange(yaws.Min(), 60, 62);
        Assert.InRange(yaws.Max(), 93, 95);
    }
}
