using System;
using System.Collections.Generic;

namespace AdManagement
{
    /// <summary>
    /// Base of the network connectors: keeps the settings the manager applies and the service's status. A
    /// connector shows, hides and destroys its own ads and reports changes through the manager's AdServiceCallback.
    /// </summary>
    public abstract class AdService : IAdService
    {
        protected AdManager _adManager;

        protected string _appId;
        protected Dictionary<AdType, string> _adIds = new Dictionary<AdType, string>();
        protected string _deviceId;
        protected List<string> _testDeviceList;
        protected bool _testMode;
        protected bool _allowLocationTracking;
        protected string _localeId;

        protected AdServiceStatus _serviceStatus = AdServiceStatus.NotCreated;
        protected AdStatus _interstitialAdStatus = AdStatus.AdNotAvailable;

        public AdService(AdManager adManager)
        {
            _adManager = adManager;
        }

        public virtual void SetAppId(string appId)
        {
            _appId = appId;
        }

        public virtual void SetAdId(AdType type, string appId)
        {
            _adIds[type] = appId;
        }

        public virtual void SetDeviceId(string deviceId)
        {
            _deviceId = deviceId;
        }

        public virtual void SetTestDeviceList(List<string> testDeviceList)
        {
            _testDeviceList = testDeviceList;
        }

        public virtual void SetTestMode(bool testModeEnabled)
        {
            _testMode = testModeEnabled;
        }

        public virtual void SetLocationTracking(bool allowLocationTracking)
        {
            _allowLocationTracking = allowLocationTracking;
        }

        public virtual void SetLocale(string localeID)
        {
            _localeId = localeID;
        }

        /// <summary>
        /// Marks the service created; a connector adds the ad types it makes available.
        /// </summary>
        public virtual AdType CreateService()
        {
            _serviceStatus = AdServiceStatus.Created;
            return AdType.None;
        }

        public abstract void ResumeService();
        public abstract void DestroyService();

        /// <summary>
        /// Ads can be loaded only once the service is created.
        /// </summary>
        public virtual bool CreateAd(AdType type)
        {
            return _serviceStatus == AdServiceStatus.Created;
        }

        public virtual bool RefreshAd(AdType type)
        {
            return _serviceStatus == AdServiceStatus.Created;
        }

        public abstract bool ShowAd(AdType type, string rewardItem);
        public abstract bool HideAd(AdType type);
        public abstract void DestroyAd(AdType type);

        public virtual EmbeddedAdData GetEmbeddedAdData()
        {
            return null;
        }

        public virtual AdServiceStatus GetServiceStatus()
        {
            return _serviceStatus;
        }

        public virtual AdStatus GetAdTypeStatus(AdType type)
        {
            return type == AdType.Interstitial ? _interstitialAdStatus : AdStatus.AdNotSupported;
        }
    }
}
