/*
 * Runs the friend-code and play-report features against a GamesServer that is started once, on a
 * port the OS picks because 0 is passed. The constructor points http_proxy at that server and
 * Dispose clears it. Because replies come over real HTTP, WaitFor advances game time in steps
 * while real time passes. FriendCode obtains a code the way a second player would, and Redeem
 * types a code and submits it. Outage tests point the proxy at port 1 and call ServerUp to restore
 * it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>The game reaches the stand-in of its server, started here on a loopback port, through http_proxy.</summary>
public class OnlineTests : IDisposable
{
    /// <summary>
    /// Static, so one server and its Reports serve every test in the class.
    /// </summary>
    static readonly GamesServer server = StartServer();

    static GamesServer StartServer()
    {
        var started = new GamesServer(0);
        started.Start();
        return started;
    }

    public OnlineTests() => ServerUp();
    /// <summary>
    /// Used by the constructor and by the outage tests to point requests back at the server.
    /// </summary>
    static void ServerUp() => Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
    public void Dispose() => Environment.SetEnvironmentVariable("http_proxy", null);

    /// <summary>
    /// First throws if no object has that name, so a missing label fails the test at once.
    /// </summary>
    static string Text(string name) => StandIn.Engine.Objects.First(o => o.name == name).GetComponent<UILabel>().text;

    /// <summary>Plays on until the condition holds, or for as long as a request may take (WWW's 10-second timeout).
    /// The first request of a run can take seconds.</summary>
    static void WaitFor(Func<bool> condition)
    {
        // Real time, not game time, bounds the loop. If the condition never holds, WaitFor returns
        // silently after 10 seconds and the next assert fails instead.
        var until = DateTime.UtcNow.AddSeconds(10);
        while (!condition() && DateTime.UtcNow < until)
        {
            Thread.Sleep(20);
            Play.Do("wait 0.1");
        }
    }

    /// <summary>A code that the server made for another player.</summary>
    static string FriendCode() =>
        new HttpClient().GetStringAsync($"http://127.0.0.1:{server.Port}/GamesServer/trafficmadness.php?requestCode=new").Result.Substring(6);

    static void Redeem(string code, Func<bool> answered)
    {
        Play.Do("type CodeInput " + code, "click FriendCodes rewardCode CodeInput");
        WaitFor(answered);
    }

    [Fact]
    public void ACodeIsMadeAndTwoFriendCodesGiveFullEnergy()
    {
        Play.Start("Menu");
        // Starts from 3 energy. Two redeemed codes reach REWARDED! and fill energy to 5, and
        // opening Level1 then spends one.
        Play.Reload("Menu", ("energyLevel", 3), ("nextLevel", energyPack.timeStamp() + 300));
        Assert.Equal("GENERATE CODE FOR YOUR FRIENDS", Text("CodeText"));
        Assert.Equal("Rewards: 0/2", Text("CodeRewards"));
        Play.Do("click Menu Play", "wait 1", "click FriendCodes requestNewCode");
        Assert.Contains("CodeSpinner", Play.Screen);
        WaitFor(() => Text("CodeText").StartsWith("YOUR CODE: "));
        Assert.Equal("YOUR CODE: " + PlayerPrefs.GetInt("lastCode"), Text("CodeText"));
        Assert.DoesNotContain("CodeSpinner", Play.Screen);

        Redeem(FriendCode(), () => Text("CodeRewards") == "Rewards: 1/2");
        Redeem(FriendCode(), () => Text("CodeRewards") == "REWARDED!");
        Assert.Equal(5, PlayerPrefs.GetInt("energyLevel"));
        Play.Do("wait 1.1", "click Level1 openLevel");
        Assert.Equal(4, PlayerPrefs.GetInt("energyLevel"));
    }

    [Fact]
    public void FriendCodesRefuseOwnInvalidAndEarlyCodes()
    {
        Play.Start("Menu");
        // An empty code is refused as invalid.
        Redeem("", () => Text("CodeWarning") == "This code is invalid or expired!");
        Assert.Equal("This code is invalid or expired!", Text("CodeWarning"));
        Play.Do("click FriendCodes requestNewCode");
        WaitFor(() => PlayerPrefs.HasKey("lastCode"));
        // The wait condition is simply true because the own-code warning is already set when
        // Redeem returns.
        Redeem(PlayerPrefs.GetInt("lastCode").ToString(), () => true);
        Assert.Equal("You cannot use your own code.", Text("CodeWarning"));
        // Waits until the server's answer replaces the own-code warning.
        Redeem("1", () => Text("CodeWarning") != "You cannot use your own code.");
        Assert.Equal("This code is invalid or expired!", Text("CodeWarning"));
        Redeem(FriendCode(), () => Text("CodeRewards") == "Rewards: 1/2");
        Assert.Equal("Rewards: 1/2", Text("CodeRewards"));

        // While a code is already held, asking again shows no spinner.
        Play.Do("click FriendCodes requestNewCode");
        Assert.DoesNotContain("CodeSpinner", Play.Screen);
        PlayerPrefs.SetInt("codesUsed", 2);
        // Both codes are used and the last reward was 23 hours 30 seconds ago, so 59 minutes 30
        // seconds of the 24 hours remain, shown as 59 minutes. From 2.5 hours, 21.5 hours remain
        // and show as 21 hours: partial units are cut off.
        PlayerPrefs.SetInt("lastReward", energyPack.timeStamp() - 23 * 3600 - 30);
        Play.Reload("Menu");
        Assert.Equal("YOUR CODE: " + PlayerPrefs.GetInt("lastCode"), Text("CodeText"));
        Assert.Equal("REWARDED!", Text("CodeRewards"));
        Redeem(FriendCode(), () => true);
        Assert.Equal("Go back after 59 minutes.", Text("CodeWarning"));
        PlayerPrefs.SetInt("lastReward", energyPack.timeStamp() - 2 * 3600 - 1800);
        Redeem(FriendCode(), () => true);
        Assert.Equal("Go back after 21 hours.", Text("CodeWarning"));

        // Once more than 24 hours have passed, the count resets to 0/2 within 3 seconds of play.
        PlayerPrefs.SetInt("lastReward", energyPack.timeStamp() - 25 * 3600);
        Play.Do("wait 3");
        Assert.Equal("Rewards: 0/2", Text("CodeRewards"));
    }

    [Fact]
    public void WithTheServerDownAPlayerSeesAConnectionErrorAndCanTryAgain()
    {
        Play.Start("Menu");
        // Nothing accepts connections on port 1, so the request ends in the connection error on
        // the code label. After ServerUp, the same menu can redeem again.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
        Play.Do("click FriendCodes requestNewCode");
        WaitFor(() => Text("CodeText") == "Connexion error!");
        Assert.Equal("Connexion error!", Text("CodeText"));
        ServerUp();
        Redeem(FriendCode(), () => Text("CodeRewards") == "Rewards: 1/2");
        Assert.Equal("Rewards: 1/2", Text("CodeRewards"));

        Play.Start("Menu");
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
        // A failed redeem shows its error on the rewards label instead.
        Redeem("1234567", () => Text("CodeRewards") == "Connexion error!");
        Assert.Equal("Connexion error!", Text("CodeRewards"));
        ServerUp();
        Play.Do("click FriendCodes requestNewCode");
        WaitFor(() => Text("CodeText").StartsWith("YOUR CODE: "));
        Assert.DoesNotContain("CodeSpinner", Play.Screen);
    }

    [Fact]
    public void PlayReportsReachTheServerWithTheirFields()
    {
        // A 1-second level with 20 points ends in a 3-star win, reported as WIN3s with level 1,
        // score 20 and time 0:00. The report sent on opening has nrJocuri 0, and the win has 1.
        Play.Level(time: 1);
        var userID = PlayerPrefs.GetInt("userID").ToString();
        score.scor = 20;
        Play.Do("wait 2.1");
        WaitFor(() => server.Reports.Any(r => r["userID"] == userID && r["location"] == "WIN3s"));
        var win = server.Reports.Last(r => r["userID"] == userID && r["location"] == "WIN3s");
        Assert.Equal(("1", "1", "20", "0:00"), (win["level"], win["nrJocuri"], win["scor"], win["timeLevel"]));
        Assert.Equal(SystemInfo.deviceModel, win["deviceModel"]);
        Assert.Contains(server.Reports, r => r["userID"] == userID && r["location"] == "OpenNO:1" && r["nrJocuri"] == "0");
    }
}
