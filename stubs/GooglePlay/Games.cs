// Stands in for Google Play Games services' client library (Xamarin.GooglePlayServices.Games:
// Android.Gms.Games and its Achievement and LeaderBoard namespaces): unlocking an achievement records it
// for the account signed in to Play services on this device (Stubs.GooglePlayServices).
using Android.Gms.Common.Apis;
using Stubs;

namespace Android.Gms.Games
{
    public static class GamesClass
    {
        public static readonly Api API = new Api ();
        public static readonly Scope ScopeGames = new Scope ();
        public static readonly Achievement.IAchievements Achievements = new Achievement.AchievementsApi ();
    }
}

namespace Android.Gms.Games.Achievement
{
    public interface IAchievements
    {
        void Unlock (IGoogleApiClient client, string id);
    }

    sealed class AchievementsApi : IAchievements
    {
        public void Unlock (IGoogleApiClient client, string id)
        {
            PlayServicesClient.CheckConnected (client);
            GooglePlayServices.Unlock (id);
        }
    }
}

namespace Android.Gms.Games.LeaderBoard
{
    static class NamespaceAnchor { }
}
