/*
 * Binds a Java listener with two parameterless callbacks for when web data completes or fails,
 * mapped by Register to the Java interface and its invoker.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Webapp
{
	[Register ("com/unity3d/ads/android/webapp/IUnityAdsWebDataListener", "", "Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebDataListenerInvoker")]
	public interface IUnityAdsWebDataListener : IJavaObject, IDisposable
	{
		/// <summary>
		/// With signature ()V the outcome is signalled only by which method is called.
		/// </summary>
		[Register ("onWebDataCompleted", "()V", "GetOnWebDataCompletedHandler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebDataListenerInvoker, UnityAdsBinding")]
		void OnWebDataCompleted ();

		[Register ("onWebDataFailed", "()V", "GetOnWebDataFailedHandler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebDataListenerInvoker, UnityAdsBinding")]
		void OnWebDataFailed ();
	}
}
