/*
 * Connects the GarriBex SDK to AdManager for interstitial ads only. CreateService builds the
 * listener and initializes the SDK with the app ID and the platform context; RefreshAd later hands
 * that same listener to the interstitial loader. SDK events reach GarriBex_Listener, which
 * forwards them to this service. Those handlers update the interstitial status and report it
 * upward through AdManager.AdServiceCallback. ShowAd acts only while the status is AdAvailable,
 * which is set when a load reports success.
 */
using System;
using Com.Garribex.Sdk;
using Android.Content;
using PlatformSupport;

namespace AdManagement
{
    public class AdService_GarriBex : AdService
    {
        GarriBex_Listener _listener;
        Interstitial _interstitialAd;

        /// <summary>
        /// Interstitial is the only type this connector handles.
        /// </summary>
        public static AdType GetSupportedAdTypes()
        {
			return AdType.Interstitial;
		}

        public AdService_GarriBex(AdManager adManager)
            : base(adManager)
        {
		}

        public override AdType CreateService()
        {
            // Interstitial is added to whatever the base reports, so callers see it as set up.
            AdType servicesCreated = base.CreateService();
            servicesCreated = servicesCreated| AdType.Interstitial;

            //create listener
            _listener = new GarriBex_Listener(this);

            // _appId is the value InitService passed to SetAppId.
            GarriBex.Initialize( (Context)GlobalData.Context , _appId );
            // A device ID set before creation is applied once the SDK is initialized; later IDs go
            // through SetDeviceId.
            if ( _deviceId != null)
            {
                GarriBex.SetUserAccountId(_deviceId);
			}

            return servicesCreated;
		}

        /// <summary>
        /// Besides the base handling, any non-null ID is also sent to the SDK as its user account
        /// ID.
        /// </summary>
        public override void SetDeviceId(string deviceId)
        {
            base.SetDeviceId(deviceId);

            if (deviceId != null)
            {
                GarriBex.SetUserAccountId(deviceId);
			}
		}

        public override void ResumeService()
        {
        }

        /// <summary>
        /// Resetting the interstitial status makes ShowAd do nothing until a new load succeeds.
        /// Disposing the interstitial is left to DestroyAd.
        /// </summary>
        public override void DestroyService()
        {
            _serviceStatus = AdServiceStatus.NotCreated;
            _interstitialAdStatus = AdStatus.AdNotAvailable;

            //clear up
            _listener = null;
        }

        public override bool CreateAd(AdType types)
        {
            bool noErrors = base.CreateAd(types);

            // A true result means a load was requested, not that an ad is ready. The outcome
            // arrives later through InterstitialDidReceiveAd or InterstitialDidFail.
            if (types.HasFlag(AdType.Interstitial))
            {
                RefreshAd(AdType.Interstitial);

                noErrors = true;
            }

            return noErrors;
        }

        public override bool RefreshAd(AdType types)
        {
            bool noErrors = base.RefreshAd(types);

            // A load that throws makes the call return false. The status is changed only by the
            // listener events.
            try
            {
                _interstitialAd = Interstitial.LoadBreakInterstitial( (Context)GlobalData.Context , _listener );
			}
            catch(Exception)
            {
                noErrors = false;
			}

            return noErrors;
        }

        public override bool ShowAd(AdType types, string rewardItem)
        {
            bool noErrors = false;

            //no need to attempt showiung unavailable ads
            if (_interstitialAdStatus == AdStatus.AdAvailable)
            {
                _interstitialAd.Show();
            }
            return noErrors;
        }

        public override bool HideAd(AdType types)
        {
            bool noErrors = true;
            // After this, ShowAd skips the interstitial until a new load is reported.
            _interstitialAdStatus = AdStatus.AdNotAvailable;
            return noErrors;
        }

        public override void DestroyAd(AdType type)
        {
            // The interstitial is disposed and cleared for any type passed.
            if (_interstitialAd != null)
            {
                _interstitialAd.Dispose();
            }
			_interstitialAd = null;
            _interstitialAdStatus = AdStatus.AdNotAvailable;
        }

        public void InterstitialAdWasRewarded(Interstitial p0)
        {
        }

        /// <summary>
        /// The SDK's message and error are dropped; clients only see AdNotAvailable.
        /// </summary>
        public void InterstitialDidFail(Interstitial p0, string p1, Exception p2)
        {
            _interstitialAdStatus = AdStatus.AdNotAvailable;

            _adManager.AdServiceCallback(this, new AdCallback(AdServiceID.GarriBex, AdType.Interstitial, AdCallback.EventType.AdEvent, AdStatus.AdNotAvailable, null));
        }

        /// <summary>
        /// From this point on, ShowAd will call Show on the loaded interstitial.
        /// </summary>
        public void InterstitialDidReceiveAd(Interstitial p0)
        {
            _interstitialAdStatus = AdStatus.AdAvailable;

            _adManager.AdServiceCallback(this, new AdCallback(AdServiceID.GarriBex, AdType.Interstitial, AdCallback.EventType.AdEvent, AdStatus.AdAvailable, null));
		}

        public void InterstitialDidShow(Interstitial p0)
        {
            // Opening leaves the status at AdAvailable until the ad is dismissed or hidden.
            _adManager.AdServiceCallback(this, new AdCallback(AdServiceID.GarriBex, AdType.Interstitial, AdCallback.EventType.AdEvent, AdStatus.AdOpened, null));
		}

        public void InterstitialWasDismissed(Interstitial p0)
        {
            // A new PrefetchAd or RefreshAd is needed before the next show.
            _interstitialAdStatus = AdStatus.AdNotAvailable;
            _adManager.AdServiceCallback(this, new AdCallback(AdServiceID.GarriBex, AdType.Interstitial, AdCallback.EventType.AdEvent, AdStatus.AdClosed, null));
        }

        public void InterstitialWasTapped(Interstitial p0)
        {
        }
    }

    /// <summary>
    /// Each override forwards its SDK event unchanged to the same-named method on its service.
    /// </summary>
    public class GarriBex_Listener : DefaultInterstitialListener
    {
        AdService_GarriBex _service;

        public GarriBex_Listener(AdService_GarriBex service)
        {
            _service = service;
        }


        public override void InterstitialAdWasRewarded(Interstitial p0)
        {
            _service.InterstitialAdWasRewarded(p0);
        }

        public override void InterstitialDidFail(Interstitial p0, string p1, Java.Lang.Throwable p2)
        {
            // The SDK's Throwable is passed as it is into the service's Exception parameter.
            _service.InterstitialDidFail( p0,  p1,  p2);
        }

        public override void InterstitialDidReceiveAd(Interstitial p0)
        {
            _service.InterstitialDidReceiveAd(p0);
        }

        public override void InterstitialDidShow(Interstitial p0)
        {
            _service.InterstitialDidShow(p0);
        }

        public override void InterstitialWasDismissed(Interstitial p0)
        {
            _service.InterstitialWasDismissed(p0);
        }

        public override void InterstitialWasTapped(Interstitial p0)
        {
            _service.InterstitialWasTapped(p0);
        }
    }
}
