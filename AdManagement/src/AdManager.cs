/*
 * Routes ad requests from the game to per-service connectors chosen by bit flags. InitService
 * makes a connector for each named service that has one and stores it under its single-bit ID. It
 * then pushes the app and ad IDs, the test settings, and any device ID or locale already set.
 * CreateService then starts those connectors. Every later call expands its flags bit by bit
 * through GetServices and forwards the call to each stored connector, while status and
 * embedded-data queries answer from the lowest-bit match. Connectors report back through
 * AdServiceCallback, which forwards to the single client callback.
 */
using System;
using System.Collections.Generic;
using PurchaseManagement;

namespace AdManagement
{
    #region enums/types/handlers

    /// <summary>
    /// Each service takes one bit, so several can be combined in one call. Any and All both equal
    /// 0xffff, covering bits 0 to 15, the same range that AdManager's 16-step loops scan.
    /// </summary>
    [Flags]
    public enum AdServiceID : long
    {
        None = 0,
        AdMob = (1 << 0),
        Applifier = (1 << 1),
        Microsoft = (1 << 2),
        RenlevanAd = (1 << 3),
        MillennialMedia = (1 << 4),
        Smaato = (1 << 5),
        UnityAds = (1 << 6),
        iAd = (1 << 7),
        AdDeals = (1 << 8),
        GarriBex = (1 << 9),
        AerServ = (1 << 10),
        GoogleAnalytics = (1 << 11),
        Heyzap = (1 << 12),
        Any = 0xffff,
        All = 0xffff
    }


    /// <summary>
    /// Ad kinds as single bits that can be combined. Any and All both equal 0xff, so either one
    /// covers every defined kind.
    /// </summary>
    [Flags]
    public enum AdType : short
    {
        None = 0,
        Banner = (1 << 0),
        Interstitial = (1 << 1),
        Embedded = (1 << 2),
        Video = (1 << 3),
        GoogleAnalytics = (1 << 4),
        Any = 0xff,
        All = 0xff,
    }

    /// <summary>
    /// State of one ad type within one service. It is returned by GetAdStatus and also carried
    /// inside the AdCallback objects that connectors send up.
    /// </summary>
    public enum AdStatus
    {
        AdNotSupported,
        AdNotAvailable,
        AdAvailable,
        AdOpened,
        AdClosed,
        AdStarted,
        AdStopped,
        AdCompleted,
        AdLoaded,
        AdClicked,
        /// <summary>
        /// The viewer earned the reward the ad offered; the callback's adKey names it.
        /// </summary>
        AdRewarded,
        AdLeftApp,
        /// <summary>
        /// The game is back on screen after the ad.
        /// </summary>
        AdResumed
    }


    public enum AdServiceStatus
    {
        NotCreated,
        Created
    }

    public delegate void AdWebRequestHandler(Object sender, AdWebEventArgs e);
    #endregion

    /// <summary>
    /// In AdManager, every method taking AdServiceID flags applies to each named service that has a
    /// connector, and the Context methods relay app lifecycle events to the connectors.
    /// </summary>
    public interface IAdManager
    {
        /// <summary>
        /// Must come before the other per-service calls, because AdManager silently ignores
        /// services it holds no connector for.
        /// </summary>
        void InitService(AdServiceID adService, AdType adTypes, string applicationId, string bannerAppId, string interstitialAppId, string embeddedAppId, List<string> testDeviceIdList, bool isTestMode, bool allowLocationTracking);
        void CreateService(AdServiceID adServices);
        void DestroyService(AdServiceID adServices);
        void PrefetchAd(AdServiceID adService, AdType adType);
        void RefreshAd(AdServiceID adService, AdType adType);
        void ShowAd(AdServiceID service, AdType adType, string rewardItem);
        void HideAd(AdServiceID service, AdType adType);
        void DestroyAd(AdServiceID service, AdType adType);
        EmbeddedAdData GetEmbeddedAdData(AdServiceID service);


        void SetLocale(string localeID);
        void SetDeviceId(string deviceID);
        void SetClientCallback(EventHandler<AdCallback> clientCallback);
        AdServiceStatus GetServiceStatus(AdServiceID service);
        AdStatus GetAdStatus(AdServiceID service, AdType adType);


        void ContextStart();
        void ContextStop();
        void ContextDestroy();
        void ContextResume();
        void ContextCallback(ContextCallBackData callbackData);

        /// <summary>
        /// AdManager returns All with the given bits cleared; for example, excluding GarriBex (1
        /// &lt;&lt; 9 = 0x200) gives 0xffff &amp; ~0x200 = 0xfdff.
        /// </summary>
        AdServiceID GetAllServicesExcept(AdServiceID services);
    }

    /// <summary>
    /// Per-service connector contract made of configuration setters, lifecycle methods, per-type ad
    /// operations and status queries. CreateService returns the ad types the service set up.
    /// </summary>
    public interface IAdService
    {
        #region service configuration
        void SetAppId(string appId);
        void SetAdId(AdType type, string appId);

        void SetDeviceId(string deviceId);
        void SetTestDeviceList(List<string> testDeviceList);

        void SetTestMode(bool testModeEnabled);
        void SetLocationTracking(bool allowLocationTracking);
        void SetLocale(string localeID);
        #endregion


        #region service implementation
        AdType CreateService();
        void ResumeService();
        void DestroyService();
        #endregion


        #region ad service implementation
        bool CreateAd(AdType type);
        bool RefreshAd(AdType type);
        bool ShowAd(AdType type, string rewardItem);
        bool HideAd(AdType type);
        void DestroyAd(AdType type);
        #endregion

        #region retreive embedded ad
        EmbeddedAdData GetEmbeddedAdData();
        #endregion

        #region service status
        AdServiceStatus GetServiceStatus();
        #endregion

        #region service status
        AdStatus GetAdTypeStatus(AdType type);
        #endregion
    }

    /// <summary>
    /// Keeps one connector per ad service and passes each call to every service named in its flags. Services
    /// with no connector are reported as not created and their ads as not supported; calls to them do nothing.
    /// </summary>
    public class AdManager : IAdManager
    {
        /// <summary>
        /// Keys are always single-bit IDs, because InitService adds one entry per set bit. A
        /// combined key never appears, which is why lookups go bit by bit.
        /// </summary>
        private Dictionary<AdServiceID, AdService> _services = new Dictionary<AdServiceID, AdService>();
        private EventHandler<AdCallback> _clientCallback;
        /// <summary>
        /// Both values stay null until their setters run; InitService passes them on only when they
        /// are non-null.
        /// </summary>
        private string _deviceId;
        private string _localeId;

        /// <summary>
        /// The arguments are not kept, and nothing is set up until InitService runs.
        /// </summary>
        public AdManager(Microsoft.Xna.Framework.Game game, object context, object layout)
        {
        }

        /// <summary>
        /// The connector class for a service, or null when there is none.
        /// </summary>
        private AdService CreateConnector(AdServiceID serviceId)
        {
            // Only GarriBex has a connector. Every other ID yields null and is never added to
            // _services.
            switch (serviceId)
            {
                case AdServiceID.GarriBex:
                    return new AdService_GarriBex(this);
                default:
                    return null;
            }
        }

        /// <summary>
        /// The set-up services named in the flags. The flags are read bit by bit, since Any and All alias one value.
        /// </summary>
        private List<AdService> GetServices(AdServiceID services)
        {
            List<AdService> list = new List<AdService>();
            // For GarriBex | AdMob (0x201), bits 0 and 9 are set; if only GarriBex is stored, the
            // list holds one connector. Results are ordered by bit, lowest first.
            for (int bit = 0; bit < 16; ++bit)
            {
                AdService service;
                if (((long)services & (1L << bit)) != 0 && _services.TryGetValue((AdServiceID)(1L << bit), out service))
                {
                    list.Add(service);
                }
            }
            return list;
        }

        public void InitService(AdServiceID adService, AdType adTypes, string applicationId, string bannerAppId, string interstitialAppId, string embeddedAppId, List<string> testDeviceIdList, bool isTestMode, bool allowLocationTracking)
        {
            // A connector is made once per service. A repeated InitService keeps the existing
            // connector and only reapplies the settings below.
            for (int bit = 0; bit < 16; ++bit)
            {
                AdServiceID serviceId = (AdServiceID)(1L << bit);
                if ((adService & serviceId) != 0 && !_services.ContainsKey(serviceId))
                {
                    AdService connector = CreateConnector(serviceId);
                    if (connector != null)
                    {
                        _services.Add(serviceId, connector);
                    }
                }
            }

            // Settings reach every stored connector named in adService, including connectors made
            // by earlier calls.
            foreach (AdService service in GetServices(adService))
            {
                service.SetAppId(applicationId);
                // An ad ID is set only for requested types, and only Banner, Interstitial and
                // Embedded have an ID parameter here.
                if ((adTypes & AdType.Banner) != 0)
                {
                    service.SetAdId(AdType.Banner, bannerAppId);
                }
                if ((adTypes & AdType.Interstitial) != 0)
                {
                    service.SetAdId(AdType.Interstitial, interstitialAppId);
                }
                if ((adTypes & AdType.Embedded) != 0)
                {
                    service.SetAdId(AdType.Embedded, embeddedAppId);
                }
                service.SetTestDeviceList(testDeviceIdList);
                service.SetTestMode(isTestMode);
                service.SetLocationTracking(allowLocationTracking);
                // A device ID or locale set before InitService is applied here, because those
                // setters only reach connectors that already exist.
                if (_deviceId != null)
                {
                    service.SetDeviceId(_deviceId);
                }
                if (_localeId != null)
                {
                    service.SetLocale(_localeId);
                }
            }
        }

        public void CreateService(AdServiceID adServices)
        {
            // The ad types each connector returns are not used.
            foreach (AdService service in GetServices(adServices))
            {
                service.CreateService();
            }
        }

        public void DestroyService(AdServiceID adServices)
        {
            foreach (AdService service in GetServices(adServices))
            {
                service.DestroyService();
            }
        }

        public void PrefetchAd(AdServiceID adService, AdType adType)
        {
            // Prefetching maps to the connector's CreateAd for the given types.
            foreach (AdService service in GetServices(adService))
            {
                service.CreateAd(adType);
            }
        }

        public void RefreshAd(AdServiceID adService, AdType adType)
        {
            foreach (AdService service in GetServices(adService))
            {
                service.RefreshAd(adType);
            }
        }

        public void ShowAd(AdServiceID service, AdType adType, string rewardItem)
        {
            foreach (AdService adService in GetServices(service))
            {
                adService.ShowAd(adType, rewardItem);
            }
        }

        public void HideAd(AdServiceID service, AdType adType)
        {
            foreach (AdService adService in GetServices(service))
            {
                adService.HideAd(adType);
            }
        }

        public void DestroyAd(AdServiceID service, AdType adType)
        {
            foreach (AdService adService in GetServices(service))
            {
                adService.DestroyAd(adType);
            }
        }

        public EmbeddedAdData GetEmbeddedAdData(AdServiceID service)
        {
            // Returns on the first match, so with several flags only the lowest-bit stored service
            // is asked. Returns null when none is stored.
            foreach (AdService adService in GetServices(service))
            {
                return adService.GetEmbeddedAdData();
            }
            return null;
        }

        /// <summary>
        /// Kept for services set up later, and passed to those set up already.
        /// </summary>
        public void SetLocale(string localeID)
        {
            _localeId = localeID;
            foreach (AdService service in GetServices(AdServiceID.All))
            {
                service.SetLocale(localeID);
            }
        }

        /// <summary>
        /// Kept for services set up later, and passed to those set up already.
        /// </summary>
        public void SetDeviceId(string deviceID)
        {
            _deviceId = deviceID;
            foreach (AdService service in GetServices(AdServiceID.All))
            {
                service.SetDeviceId(deviceID);
            }
        }

        /// <summary>
        /// One client at a time: a new callback replaces the previous one, null detaches it.
        /// </summary>
        public void SetClientCallback(EventHandler<AdCallback> clientCallback)
        {
            _clientCallback = clientCallback;
        }

        public AdServiceStatus GetServiceStatus(AdServiceID service)
        {
            // With several flags only the lowest-bit stored service answers. NotCreated means no
            // named service has a connector.
            foreach (AdService adService in GetServices(service))
            {
                return adService.GetServiceStatus();
            }
            return AdServiceStatus.NotCreated;
        }

        public AdStatus GetAdStatus(AdServiceID service, AdType adType)
        {
            // AdNotSupported is returned when no named service has a connector.
            foreach (AdService adService in GetServices(service))
            {
                return adService.GetAdTypeStatus(adType);
            }
            return AdStatus.AdNotSupported;
        }

        public void ContextStart()
        {
        }

        public void ContextStop()
        {
        }

        public void ContextDestroy()
        {
            // Connectors stay in _services after DestroyService, so a later CreateService can
            // restart them without another InitService.
            DestroyService(AdServiceID.All);
        }

        public void ContextResume()
        {
            // Only connectors already stored are resumed.
            foreach (AdService service in GetServices(AdServiceID.All))
            {
                service.ResumeService();
            }
        }

        public void ContextCallback(ContextCallBackData callbackData)
        {
        }

        public AdServiceID GetAllServicesExcept(AdServiceID services)
        {
            return AdServiceID.All & ~services;
        }

        /// <summary>
        /// A service's news, handed to the client callback if one is set.
        /// </summary>
        public void AdServiceCallback(AdService sender, AdCallback data)
        {
            // The field is read once into a local, so a SetClientCallback(null) between the check
            // and the call cannot lead to invoking null. The client receives this manager as the
            // sender, and the source service is named inside the AdCallback.
            EventHandler<AdCallback> clientCallback = _clientCallback;
            if (clientCallback != null)
            {
                clientCallback(this, data);
            }
        }
    }
}
