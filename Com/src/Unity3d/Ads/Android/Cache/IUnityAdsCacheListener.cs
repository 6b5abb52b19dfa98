/*
 * Binds a Java cache listener interface so that a C# object can implement it and receive its
 * callbacks from Java. Each Register attribute names the Java method, its JNI signature and the
 * invoker handler that delivers the call.
 */
using System;

using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Cache {
	/// <summary>
	/// <para>Interface to listen for cache status updates</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface to listen for cache status updates</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/unity3d/ads/android/cache/IUnityAdsCacheListener", "", "Com.Unity3d.Ads.Android.Cache.IUnityAdsCacheListenerInvoker")]
	public interface IUnityAdsCacheListener : global::Android.Runtime.IJavaObject, IDisposable {

		[Register ("onAllCampaignsReady", "()V", "GetOnAllCampaignsReadyHandler:Com.Unity3d.Ads.Android.Cache.IUnityAdsCacheListenerInvoker, UnityAdsBinding")]
		void OnAllCampaignsReady ();

		/// <summary>
		/// The JNI signature takes one com.unity3d.ads.android.campaign.UnityAdsCampaignHandler and
		/// returns void; the argument arrives already wrapped as the bound C# type.
		/// </summary>
		[Register ("onCampaignReady", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaignHandler;)V", "GetOnCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_Handler:Com.Unity3d.Ads.Android.Cache.IUnityAdsCacheListenerInvoker, UnityAdsBinding")]
		void OnCampaignReady (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0);

		[Register ("onCampaignUpdateStarted", "()V", "GetOnCampaignUpdateStartedHandler:Com.Unity3d.Ads.Android.Cache.IUnityAdsCacheListenerInvoker, UnityAdsBinding")]
		void OnCampaignUpdateStarted ();
	}
}
