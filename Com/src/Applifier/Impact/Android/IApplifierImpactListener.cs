/*
 * Declares the .NET form of a Java listener interface, so a C# class can implement these callbacks
 * and be handed to Java code. Each member's Register attribute pairs the Java method name and JNI
 * signature with a handler getter on the invoker type, and the runtime uses that getter to send
 * incoming Java calls to the implementing object.
 */
using System;

using Android.Runtime;

namespace Com.Applifier.Impact.Android {
	[global::Android.Runtime.Register ("com/applifier/impact/android/IApplifierImpactListener", "", "Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker")]
	public interface IApplifierImpactListener : global::Android.Runtime.IJavaObject, IDisposable {

		[Register ("onCampaignsAvailable", "()V", "GetOnCampaignsAvailableHandler:Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker, UnityAdsBinding")]
		void OnCampaignsAvailable ();

		[Register ("onCampaignsFetchFailed", "()V", "GetOnCampaignsFetchFailedHandler:Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker, UnityAdsBinding")]
		void OnCampaignsFetchFailed ();

		[Register ("onImpactClose", "()V", "GetOnImpactCloseHandler:Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker, UnityAdsBinding")]
		void OnImpactClose ();

		[Register ("onImpactOpen", "()V", "GetOnImpactOpenHandler:Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker, UnityAdsBinding")]
		void OnImpactOpen ();

		/// <summary>
		/// The signature (Ljava/lang/String;Z)V means a Java String and a boolean in, nothing out;
		/// they map to p0 and p1.
		/// </summary>
		[Register ("onVideoCompleted", "(Ljava/lang/String;Z)V", "GetOnVideoCompleted_Ljava_lang_String_ZHandler:Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker, UnityAdsBinding")]
		void OnVideoCompleted (string p0, bool p1);

		[Register ("onVideoStarted", "()V", "GetOnVideoStartedHandler:Com.Applifier.Impact.Android.IApplifierImpactListenerInvoker, UnityAdsBinding")]
		void OnVideoStarted ();
	}
}
