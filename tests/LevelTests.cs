/*
 * Drives level scenes through Play, which starts a scene, runs scripted clicks and waits, taps
 * cars and exposes the screen and log as text, then checks gameplay against Unity state and saved
 * PlayerPrefs. Cars and Time read the live scene, so each check sees the state left by the
 * preceding Play.Do. Several tests set static fields such as score.scor, score.timeRemaining or
 * trafficController.canAdd directly to reach an end state without playing it out.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// FindGameObjectsWithTag returns only active objects, so a destroyed car drops out of this
    /// count.
    /// </summary>
    static int Cars => GameObject.FindGameObjectsWithTag("car").Length;
    /// <summary>
    /// Reads the countdown as displayed, in minutes:seconds form such as 0:30. Because this
    /// property is named Time, the engine clock has to be written as UnityEngine.Time below.
    /// </summary>
    static string Time => GameObject.Find("LabelTime").GetComponent<UILabel>().text;

    [Fact]
    public void TheFirstLevelEverPausesOnTheTutorial()
    {
        Play.Start("Menu");
        // Opening Level1 from the menu takes about a second, hence the 1.1 wait. The extra 3
        // seconds show that the clock stands still under the first tutorial, because the label
        // still reads 0:30.
        Play.Do("click Menu Play", "click Level1 openLevel", "wait 1.1", "wait 3");
        // A timeScale of 0 is how the pause shows. It is back to 1 after the restart further down.
        Assert.Equal(0, UnityEngine.Time.timeScale);
        Assert.Contains("Tutorial1Image", Play.Screen);
        Assert.Equal("0:30", Time);
        Assert.Equal(0, Cars);
        // Each tutorial click swaps in the next image. Play resumes only after the second click,
        // and 2 seconds then take the label from 0:30 to 0:28.
        Play.Do("click Menu clickTutorial1");
        Assert.Contains("Tutorial2Image", Play.Screen);
        Assert.DoesNotContain("Tutorial1", Play.Screen);
        Play.Do("click Menu clickTutorial2", "wait 2");
        Assert.DoesNotContain("Tutorial", Play.Screen);
        Assert.Equal("0:28", Time);

        // Once the tutorial has been dismissed, restarting from the failed panel runs the level
        // without it.
        Play.Do("click Failed restartScene", "wait 0.5");
        Assert.Equal(1, UnityEngine.Time.timeScale);
        Assert.DoesNotContain("Tutorial", Play.Screen);
    }

    [Fact]
    public void SpawnersTakeTurnsAndTheFirstCarComesAfter20To40PercentOfTheRate()
    {
        // With rate 10, the first car is due between 2 and 4 seconds (20 to 40 percent of the
        // rate). No car is there at 1.9 seconds, and by 4.1 seconds there are two cars, exactly
        // one of them at x 0.
        Play.Level(rate: 10);
        Play.Do("wait 1.9");
        Assert.Equal(0, Cars);
        Play.Do("wait 2.2");
        var cars = GameObject.FindGameObjectsWithTag("car");
        Assert.Equal(2, cars.Length);
        Assert.Single(cars, c => c.transform.position.x == 0);

        // A fresh level in which newCar is sent directly, so timing plays no part. Two sends to
        // Spawner1 still give one car; a second car appears only when Spawner2 takes its turn.
        Play.Level();
        GameObject spawner1 = GameObject.Find("Spawner1"), spawner2 = GameObject.Find("Spawner2");
        Engine.Send(spawner1, "newCar");
        Engine.Send(spawner1, "newCar");
        Assert.Equal(1, Cars);
        Engine.Send(spawner2, "newCar");
        Assert.Equal(2, Cars);
    }

    [Fact]
    public void TrafficRateShrinksAndStopsAfterACrashOrTheEnd()
    {
        // With reduceRepeat 5, the rate has dropped from 100 to 91 by 5.1 seconds. Without it, the
        // first drop falls between 6.9 and 7.1 seconds.
        Play.Level(rate: 100, reduceRepeat: 5);
        Play.Do("wait 5.1");
        Assert.Equal(91, Play.Script<trafficController>("Spawner1").rate, 3);
        Play.Level(rate: 100);
        Play.Do("wait 6.9");
        Assert.Equal(100, Play.Script<trafficController>("Spawner1").rate);
        Play.Do("wait 0.2");
        Assert.Equal(91, Play.Script<trafficController>("Spawner1").rate, 3);

        // With canAdd false, even a direct newCar adds nothing. With canAdd true again, a negative
        // timeRemaining, meaning the level is over, blocks spawning too.
        trafficController.canAdd = false;
        Engine.Send(GameObject.Find("Spawner1"), "newCar");
        Assert.Equal(0, Cars);
        trafficController.canAdd = true;
        score.timeRemaining = -1;
        Engine.Send(GameObject.Find("Spawner1"), "newCar");
        Assert.Equal(0, Cars);
    }

    [Fact]
    public void CarsDriveScoreOnceWhenTappedAndLeaveAtTheDeadzone()
    {
        // The car's speed is drawn within speedMin..speedMax, here 4 to 6.
        Play.Level(speedMin: 4, speedMax: 6);
        var car = Play.Car(0, -40);
        var speed = car.GetComponent<carController>().carSpeed;
        Assert.InRange(speed, 4, 6);
        Play.Do("wait 1");
        // The expected distance counts one frame more than the one second waited. For example, at
        // speed 5 the car ends a little past z -35.
        Assert.Equal(-40 + speed * (1 + Engine.FrameTime), car.transform.position.z, 1);

        // Only the first tap scores, so the label stays at 1. A tapped car then covers four times
        // its speed per second and emits smoke at rate 30.
        Play.Tap(car);
        Play.Tap(car);
        Assert.Contains("ScoreLabel: 1", Play.Screen);
        var z = car.transform.position.z;
        Play.Do("wait 1");
        Assert.Equal(z + 4 * speed, car.transform.position.z, 1);
        Assert.Equal(30, car.GetComponent<carController>().smoke.emissionRate);

        // Four more seconds carry the car to the deadzone, where it is destroyed. A destroyed
        // Unity object converts to false.
        Play.Do("wait 4");
        Assert.False(car);
    }

    [Fact]
    public void CarsThatMeetCrashAndEndThePlay()
    {
        Play.Level();
        // The two cars are placed so that their paths meet within 1.5 seconds.
        var car = Play.Car(0, -5);
        Play.Car(-5.2f, 0, 90);
        Play.Do("wait 1.5");
        // The timer is captured at the crash. It must match the failure log line and stay frozen
        // during the 2 seconds that follow.
        var timer = Time;
        Assert.Equal("Crashed", score.gameOverReason);
        Assert.False(trafficController.canAdd);
        Assert.True(GameObject.Find("CrashSound").GetComponent<AudioSource>().isPlaying);
        Assert.True(car.GetComponent<carController>().fire.activeSelf);
        Assert.Contains("GAProgressionStatusFail Crashed / Time remaining: " + timer, Play.Log);
        Assert.Matches("FailedReason: Crashed!", Play.Screen);
        // The screen reports both cars as crashed.
        Assert.Equal(2, Play.Screen.Split('\n').Count(l => l.EndsWith("crashed")));
        // A crashed car stops, so its z does not change while the game runs on.
        var z = car.transform.position.z;
        Play.Do("wait 2");
        Assert.Equal(timer, Time);
        Assert.Equal(z, car.transform.position.z);
        Assert.Matches(@"\[log\] [012]", Play.Log);
        Assert.False(car.GetComponent<carController>().boom);
    }

    [Theory]
    [InlineData(20, 3, "3 Stars")]
    [InlineData(15, 2, "2 Stars")]
    [InlineData(12, 1, "1 Stars")]
    public void TheLevelEndsWithStarsForItsShareOfTheScoreNeeded(int points, int stars, string evt)
    {
        // With 20 points needed, 20, 15 and 12 points give 3, 2 and 1 stars in the rows above.
        Play.Level(time: 2, scoreNeeded: 20);
        Assert.Equal("0:02", Time);
        score.scor = points;
        // 3.1 seconds are enough for the 2-second clock to reach 0:00 and the success panel to
        // show.
        Play.Do("wait 3.1");
        Assert.Equal("0:00", Time);
        Assert.Contains("Success", Play.Screen);
        Assert.Equal(stars, Play.Screen.Split('\n').Count(l => l.Contains("SuccessStar")));
        Assert.Contains(evt, Play.Log);
        // Index 0 holds Level1's stars. Passing Level1 sets index 1 in the levels array, which
        // unlocks the next level.
        Assert.Equal(stars, PlayerPrefsX.GetIntArray("levelsStars", 0, 100)[0]);
        Assert.True(PlayerPrefsX.GetBoolArray("levels", false, 100)[1]);
    }

    [Fact]
    public void TapsScoreOneTwoThreeAndALowScoreFails()
    {
        // 75 seconds shows as 1:15. Three tapped cars at x -20, 0 and 20 add up to 6 points; which
        // car gives which score is not asserted.
        Play.Level(time: 75, scoreNeeded: 20);
        Assert.Equal("1:15", Time);
        foreach (var x in new[] { -20, 0, 20 }) Play.Tap(Play.Car(x, -50));
        Assert.Equal(6, score.scor);
        Assert.Contains("ScoreLabel: 6", Play.Screen);
        // Forcing the time to 0 ends the level. At 6 of the 20 points needed the level fails for
        // Low Score, and no progress is saved.
        score.timeRemaining = 0;
        Play.Do("wait 1");
        Assert.Contains("FailedReason: Low Score", Play.Screen);
        Assert.DoesNotContain("Success", Play.Screen);
        Assert.False(PlayerPrefs.HasKey("levels"));
    }

    [Fact]
    public void BestStarsStayWhenALevelIsPassedWithFewer()
    {
        Play.Level(time: 1, scoreNeeded: 20);
        // A 100-entry star array seeded with 3 stars for Level1. Passing again with 12 of 20,
        // which is one star in the table above, must leave the 3.
        PlayerPrefsX.SetIntArray("levelsStars", new[] { 3 }.Concat(new int[99]).ToArray());
        score.scor = 12;
        Play.Do("wait 2.1");
        Assert.Contains("Success", Play.Screen);
        Assert.Equal(3, PlayerPrefsX.GetIntArray("levelsStars", 0, 100)[0]);
    }

    [Fact]
    public void AHelpAfterACrashClearsTheRoadsAndResumes()
    {
        Play.Level();
        Assert.Equal("2", Play.Script<UILabel>("HelpsNumber").text);
        Play.Car(0, -5);
        Play.Car(-5.2f, 0, 90);
        // Using a help after the crash spends one (2 to 1), removes every car, lets spawning and
        // the clock resume and clears the crashed flag.
        Play.Do("wait 2", "click Helps useHelp", "wait 0.7");
        Assert.Equal(1, PlayerPrefs.GetInt("helps"));
        Assert.Equal(0, Cars);
        Assert.True(trafficController.canAdd);
        Assert.False(carController.crashed);
        Assert.DoesNotContain("Failed", Play.Screen);
        var timer = Time;
        Play.Do("wait 1");
        Assert.NotEqual(timer, Time);
    }

    [Fact]
    public void HelpsAfterALowScoreGiveTenSecondsAndRunOut()
    {
        Play.Level(time: 1);
        // The 1-second level has failed on low score by 2.1 seconds, and a help then sets
        // timeRemaining to 10.
        Play.Do("wait 2.1", "click Helps useHelp", "wait 0.7");
        Assert.Equal(10, score.timeRemaining);
        Assert.DoesNotContain("Failed", Play.Screen);
        Play.Do("wait 11");
        // The second help spends the last one. Clicking again with none left shows BuyMoreText
        // instead of the failure reason.
        Play.Do("click Helps useHelp", "wait 12", "click Helps useHelp", "wait 1");
        Assert.Equal(0, PlayerPrefs.GetInt("helps"));
        Assert.Contains("BuyMoreText", Play.Screen);
        Assert.DoesNotContain("FailedReason", Play.Screen);
    }

    [Fact]
    public void AFreeHelpForAVideoOnceInTheCooldown()
    {
        Play.Start();
        // Level1 is reloaded with notFirstTime set to 1 so that the tutorial does not block the
        // clicks.
        Play.Reload("Level1", ("notFirstTime", 1));
        Play.Do("click Helps getOneFreeHelp");
        Assert.Contains("[unity ads] video shown", Play.Log);
        // The video raises helps from 2 to 3 and sets nextVideoAvailable2 420 seconds ahead; 419
        // is allowed in case a second passes. A second click inside that window gives nothing, and
        // a second later HelpVideoUnavailable is fully faded in (factor 1).
        Assert.Equal(3, PlayerPrefs.GetInt("helps"));
        Assert.InRange(PlayerPrefs.GetInt("nextVideoAvailable2") - energyPack.timeStamp(), 419, 420);
        Play.Do("click Helps getOneFreeHelp");
        Assert.Equal(3, PlayerPrefs.GetInt("helps"));
        Play.Do("wait 1");
        Assert.Equal(1, Play.Script<TweenAlpha>("HelpVideoUnavailable").factor);
    }

    [Fact]
    public void LevelEndButtonsOpenTheNextOrSameLevelOrTheMenu()
    {
        Play.Start("Menu");
        PlayerPrefs.SetInt("notFirstTime", 1);
        // Each open spends energy: Level1 takes it to 4 and the next-level button takes it to 3 on
        // Level2.
        Play.Do("click Menu Play", "click Level1 openLevel", "wait 1.1", "click Failed openNextLevel", "wait 1.1");
        Assert.Equal("Level2", Engine.Scene);
        Assert.Equal(3, PlayerPrefs.GetInt("energyLevel"));
        Assert.Equal("0:40", Time);
        // Replaying the same level takes energy to 2, while restartScene leaves it at 2. Level2's
        // clock reads 0:40 each time.
        Play.Do("wait 1", "click Failed openSameLevel", "wait 1.1");
        Assert.Equal(2, PlayerPrefs.GetInt("energyLevel"));
        Assert.Equal("0:40", Time);
        Play.Do("wait 1", "click Failed restartScene", "wait 0.1");
        Assert.Equal(2, PlayerPrefs.GetInt("energyLevel"));
        Assert.Equal("0:40", Time);
        Play.Do("click Score goToMenu", "wait 0.1");
        Assert.Equal("Menu", Engine.Scene);
    }
}
