/*
 * Calls tracking.send directly after an engine reset. Only calls whose third argument is true add
 * to nrPlays, and the seven-digit userID created on the first send stays the same.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TrackingTests
{
    [Fact]
    public void CountedPlaysAddToNrPlaysAndTheUserIdIsKept()
    {
        StandIn.Engine.Reset();
        tracking.send("OpenNO:1");
        tracking.send("HELP-Crashed", 2);
        Assert.False(PlayerPrefs.HasKey("nrPlays"));
        var userID = PlayerPrefs.GetInt("userID");
        Assert.InRange(userID, 1000000, 9999999);

        tracking.send("WIN3s", 1, true, 21, "0:00");
        tracking.send("GameOver:Crashed", 1, true, 3, "0:12");
        Assert.Equal(2, PlayerPrefs.GetInt("nrPlays"));
        Assert.Equal(userID, PlayerPrefs.GetInt("userID"));
    }
}
