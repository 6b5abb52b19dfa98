/*
 * Binds a Java listener that extends the view listener interface with one more callback for a
 * loaded web app, so implementers must also provide every inherited member.
 */
using System;
using Android.Runtime;
using Com.Unity3d.Ads.Android.View;

namespace Com.Unity3d.Ads.Android.Webapp
{
	[Register ("com/unity3d/ads/android/webapp/IUnityAdsWebViewListener", "", "Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebViewListenerInvoker")]
	public interface IUnityAdsWebViewListener : IJavaObject, IDisposable, global::Com.Unity3d.Ads.Android.View.IUnityAdsViewListener
	{
		[Register ("onWebAppLoaded", "()V", "GetOnWebAppLoadedHandler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebViewListenerInvoker, UnityAdsBinding")]
		void OnWebAppLoaded ();
	}
}
