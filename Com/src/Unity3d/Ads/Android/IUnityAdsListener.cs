/*
 * Binds the Java listener for fetch success and failure, show, hide, and video start and
 * completion, so that a C# object can implement it and be registered with Java code. Each Register
 * attribute maps the C# member to its Java name and JNI signature. It also names the invoker
 * handler that passes incoming calls to the implementing object.
 */
using System;

using Android.Runtime;

namespace Com.Unity3d.Ads.Android {
	[global::Android.Runtime.Register ("com/unity3d/ads/android/IUnityAdsListener", "", "Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker")]
	public interface IUnityAdsListener : global::Android.Runtime.IJavaObject, IDisposable {

		[Register ("onFetchCompleted", "()V", "GetOnFetchCompletedHandler:Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker, UnityAdsBinding")]
		void OnFetchCompleted ();

		[Register ("onFetchFailed", "()V", "GetOnFetchFailedHandler:Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker, UnityAdsBinding")]
		void OnFetchFailed ();

		[Register ("onHide", "()V", "GetOnHideHandler:Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker, UnityAdsBinding")]
		void OnHide ();

		[Register ("onShow", "()V", "GetOnShowHandler:Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker, UnityAdsBinding")]
		void OnShow ();

		/// <summary>
		/// p0 and p1 arrive from a Java String and a boolean, as the signature
		/// (Ljava/lang/String;Z)V states.
		/// </summary>
		[Register ("onVideoCompleted", "(Ljava/lang/String;Z)V", "GetOnVideoCompleted_Ljava_lang_String_ZHandler:Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker, UnityAdsBinding")]
		void OnVideoCompleted (string p0, bool p1);

		[Register ("onVideoStarted", "()V", "GetOnVideoStartedHandler:Com.Unity3d.Ads.Android.IUnityAdsListenerInvoker, UnityAdsBinding")]
		void OnVideoStarted ();
	}
}
