using System;
using System.Collections.Generic;

namespace AdManagement
{
    #region enums/types/handlers

    /// <summary>
    /// Bit flags so several services can be combined in one value; each service owns one bit.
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
        /// <summary>
        /// Any and All share the same value, covering the low sixteen bits, which includes every
        /// service bit above.
        /// </summary>
        Any = 0xffff,
        All = 0xffff
    }


    /// <summary>
    /// Bit flags so one call can address several ad types at once.
    /// </summary>
    [Flags]
    public enum AdType : short
    {
        None = 0,
        Banner = (1 << 0),
        Interstitial = (1 << 1),
        Embedded = (1 << 2),
        /// <summary>
        /// Any and All share the value 0xff, which covers every type bit defined here.
        /// </summary>
        Any = 0xff,
        All = 0xff,
    }

    /// <summary>
    /// Lifecycle states of a single ad type, reported back to the client through AdCallback.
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
        AdCompleted
    }


    public enum AdServiceStatus
    {
        NotCreated,
        Created
    }

    public delegate void AdWebRequestHandler(Object sender, AdWebEventArgs e);
    #endregion

    /// <summary>
    /// Client-facing entry point: every call names the target services and ad types, so one request
    /// can reach several networks.
    /// </summary>
    public interface IAdManager
    {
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
        /// Returns the service flags with the given ones removed, for calls that should reach every
        /// other network.
        /// </summary>
        AdServiceID GetAllServicesExcept(AdServiceID services);
    }

    /// <summary>
    /// Contract each network connector implements; the manager calls these per service after
    /// choosing the matching flags.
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
        /// <summary>
        /// Returns the ad types the service made available after starting.
        /// </summary>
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
}
