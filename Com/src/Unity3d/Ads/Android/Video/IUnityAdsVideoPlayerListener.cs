/*
 * Binds the Java video player listener, which extends MediaPlayer.IOnCompletionListener and
 * IUnityAdsViewListener, so an implementer must also supply OnCompletion and OnBackButtonClicked.
 * It adds callbacks for playback start, playback error, skip, hiding and reaching an event
 * position. Each Register attribute ties a C# method to its Java name, JNI signature and invoker
 * handler.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Unity3d.Ads.Android.Campaign;
using Com.Unity3d.Ads.Android.Webapp;

namespace Com.Unity3d.Ads.Android.Video {
	/// <summary>
	/// <para>Interface for listening to videoplayer events</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface for listening to videoplayer events</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/unity3d/ads/android/video/IUnityAdsVideoPlayerListener", "", "Com.Unity3d.Ads.Android.Video.IUnityAdsVideoPlayerListenerInvoker")]
	public interface IUnityAdsVideoPlayerListener : global::Android.Media.MediaPlayer.IOnCompletionListener, global::Com.Unity3d.Ads.Android.View.IUnityAdsViewListener, global::Android.Runtime.IJavaObject, IDisposable {

		/// <summary>
		/// The $ in the JNI type name marks UnityAdsVideoPosition as a nested class of
		/// UnityAdsWebData, which is why the C# parameter type is
		/// UnityAdsWebData.UnityAdsVideoPosition.
		/// </summary>
		[Register ("onEventPositionReached", "(Lcom/unity3d/ads/android/webapp/UnityAdsWebData$UnityAdsVideoPosition;)V", "GetOnEventPositionReached_Lcom_unity3d_ads_android_webapp_UnityAdsWebData_UnityAdsVideoPosition_Handler:Com.Unity3d.Ads.Android.Video.IUnityAdsVideoPlayerListenerInvoker, UnityAdsBinding")]
		void OnEventPositionReached (global::Com.Unity3d.Ads.Android.Webapp.UnityAdsWebData.UnityAdsVideoPosition p0);

		[Register ("onVideoHidden", "()V", "GetOnVideoHiddenHandler:Com.Unity3d.Ads.Android.Video.IUnityAdsVideoPlayerListenerInvoker, UnityAdsBinding")]
		void OnVideoHidden ();

		/// <summary>
		/// This is a parameterless void callback, so no error detail crosses JNI with it.
		/// </summary>
		[Register ("onVideoPlaybackError", "()V", "GetOnVideoPlaybackErrorHandler:Com.Unity3d.Ads.Android.Video.IUnityAdsVideoPlayerListenerInvoker, UnityAdsBinding")]
		void OnVideoPlaybackError ();

		[Register ("onVideoPlaybackStarted", "()V", "GetOnVideoPlaybackStartedHandler:Com.Unity3d.Ads.Android.Video.IUnityAdsVideoPlayerListenerInvoker, UnityAdsBinding")]
		void OnVideoPlaybackStarted ();

		[Register ("onVideoSkip", "()V", "GetOnVideoSkipHandler:Com.Unity3d.Ads.Android.Video.IUnityAdsVideoPlayerListenerInvoker, UnityAdsBinding")]
		void OnVideoSkip ();
	}
}
