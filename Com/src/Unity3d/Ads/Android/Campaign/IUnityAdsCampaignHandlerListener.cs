/*
 * Binds a one-method Java interface whose callback receives a UnityAdsCampaignHandler, so that a
 * C# class can implement it and be passed to Java.
 */
using System;

using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Campaign {
	/// <summary>
	/// For an interface, the third Register argument names the invoker type the runtime uses to
	/// wrap Java objects that implement it.
	/// </summary>
	[global::Android.Runtime.Register ("com/unity3d/ads/android/campaign/IUnityAdsCampaignHandlerListener", "", "Com.Unity3d.Ads.Android.Campaign.IUnityAdsCampaignHandlerListenerInvoker")]
	public interface IUnityAdsCampaignHandlerListener : global::Android.Runtime.IJavaObject, IDisposable {

		[Register ("onCampaignHandled", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaignHandler;)V", "GetOnCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_Handler:Com.Unity3d.Ads.Android.Campaign.IUnityAdsCampaignHandlerListenerInvoker, UnityAdsBinding")]
		void OnCampaignHandled (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0);
	}
}
