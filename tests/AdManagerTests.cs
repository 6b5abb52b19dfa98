/*
 * Checks how AdManager, built the way StartAsRenlevanGame builds it, reports services and ad
 * states, and how news from a connector's listener reaches the client. The last two tests call the
 * listener's methods directly, standing where the SDK would call them, and the news then arrives
 * only through the callback given to SetClientCallback. The Collection attribute keeps these tests
 * from running in parallel with the other tests that swap GlobalData.Context.
 */
using AdManagement;

namespace Renlevan.Tests
{
    /// <summary>
    /// AdManager set up as RenlevanGameTemplate and RenlevanGame.InitAdServices do.
    /// </summary>
    [Collection("GlobalData.Context")]
    public class AdManagerTests : HostTest
    {
        /// <summary>
        /// Every AdCallback the client callback receives, in arrival order; xUnit builds a new
        /// instance for each test, so it starts empty each time.
        /// </summary>
        readonly List<AdCallback> delivered = new List<AdCallback>();

        AdManager StartAsRenlevanGame()
        {
            AdManager adManager = new AdManager(null, GlobalData.Context, GlobalData.Layout);
            adManager.SetLocale("en-US");
            adManager.InitService(AdServiceID.GoogleAnalytics, AdType.GoogleAnalytics, "snakerewind", null, null, null, null, false, false);
            adManager.InitService(AdServiceID.AdMob, AdType.Banner, "YOUR_BANNER_APP_ID", null, null, null, null, false, false);
            // CreateService here does not move AdMob out of NotCreated, as the first test shows:
            // without a connector a created service still reads as not created.
            adManager.CreateService(AdServiceID.AdMob);
            adManager.InitService(AdServiceID.AerServ, AdType.Banner, "YOUR_AERSERV_APP_ID", null, null, null, null, false, false);
            adManager.CreateService(AdServiceID.AerServ);
            return adManager;
        }

        [Fact]
        public void ServicesWithNoConnectorReportNotSupportedAndShowNothing()
        {
            AdManager adManager = StartAsRenlevanGame();
            adManager.SetClientCallback((sender, data) => delivered.Add(data));

            // RenlevanAd was never initialised, yet it answers exactly like the initialised
            // services.
            foreach (AdServiceID service in new[] { AdServiceID.GoogleAnalytics, AdServiceID.AdMob, AdServiceID.AerServ, AdServiceID.RenlevanAd })
            {
                Assert.Equal(AdServiceStatus.NotCreated, adManager.GetServiceStatus(service));
                Assert.Equal(AdStatus.AdNotSupported, adManager.GetAdStatus(service, AdType.Banner));
            }
            // None of these calls produces a callback or changes the status, including a Video
            // request to a service initialised for Banner.
            adManager.CreateService(AdServiceID.RenlevanAd);
            adManager.PrefetchAd(AdServiceID.RenlevanAd, AdType.Interstitial);
            adManager.ShowAd(AdServiceID.RenlevanAd, AdType.Interstitial, null);
            adManager.ShowAd(AdServiceID.AdMob, AdType.Video, "ad_video");

            Assert.Empty(delivered);
            Assert.Equal(AdStatus.AdNotSupported, adManager.GetAdStatus(AdServiceID.RenlevanAd, AdType.Interstitial));
            Assert.Null(adManager.GetEmbeddedAdData(AdServiceID.RenlevanAd));
        }

        [Fact]
        public void GarriBexGetsItsConnectorAndItsNewsReachTheClient()
        {
            AdManager adManager = StartAsRenlevanGame();
            adManager.InitService(AdServiceID.GarriBex, AdType.Interstitial, "garribex_app", null, null, null, null, false, false);

            // Initialised but not yet created, this service reports AdNotAvailable rather than
            // AdNotSupported, unlike the services without a connector.
            Assert.Equal(AdStatus.AdNotAvailable, adManager.GetAdStatus(AdServiceID.GarriBex, AdType.Interstitial));
            adManager.CreateService(AdServiceID.GarriBex);
            Assert.Equal(AdServiceStatus.Created, adManager.GetServiceStatus(AdServiceID.GarriBex));

            // The SDK calls the connector's listener when an interstitial has loaded.
            adManager.SetClientCallback((sender, data) => delivered.Add(data));
            // A second connector built on the same manager; its news still goes out through the
            // manager's client callback.
            new GarriBex_Listener(new AdService_GarriBex(adManager)).InterstitialDidReceiveAd(null);

            // Assert.Single fails on zero events as well as on more than one.
            AdCallback news = Assert.Single(delivered);
            Assert.Equal(AdServiceID.GarriBex, news.adService);
            Assert.Equal(AdType.Interstitial, news.adType);
            Assert.Equal(AdStatus.AdAvailable, news.adStatus);
        }

        [Fact]
        public void OnlyTheLastClientCallbackHearsAndNoneAfterItIsCleared()
        {
            // GarriBex is neither initialised nor created in this test, yet its listener still
            // delivers through the manager.
            AdManager adManager = StartAsRenlevanGame();
            GarriBex_Listener sdk = new GarriBex_Listener(new AdService_GarriBex(adManager));
            List<AdCallback> replaced = new List<AdCallback>();

            adManager.SetClientCallback((sender, data) => replaced.Add(data));
            // This replaces the first callback rather than adding to it, so replaced stays empty.
            adManager.SetClientCallback((sender, data) => delivered.Add(data));
            sdk.InterstitialDidShow(null);
            // With the callback cleared, the dismissal reaches no one, leaving only the AdOpened
            // from the show.
            adManager.SetClientCallback(null);
            sdk.InterstitialWasDismissed(null);

            Assert.Empty(replaced);
            Assert.Equal(AdStatus.AdOpened, Assert.Single(delivered).adStatus);
        }
    }
}
