// Stand-in for the Play Games plug-in: Activate is printed; the other types are the bare ones that the
// game's Play Games files name. Sign-in and the leaderboard are the engine's Social stand-in.
using StandIn;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static void Activate() => Engine.Log("[play games] activated");
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum ResponseStatus { }
    public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}
