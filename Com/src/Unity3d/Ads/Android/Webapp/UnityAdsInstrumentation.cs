/*
 * Exposes a no-argument constructor and four static Java instrumentation methods to C# through
 * JNI. Each static wrapper follows the same steps. It resolves the Java class through class_ref,
 * then looks up its method ID on first use and keeps it. Next it converts the IDictionary argument
 * into a local Java Map reference, makes the static call, and then releases that reference. The
 * class handle and method IDs are static fields shared by all callers. The only per-instance state
 * is the Java handle set by the constructor.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Webapp {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsInstrumentation']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/webapp/UnityAdsInstrumentation", DoNotGenerateAcw=true)]
	public class UnityAdsInstrumentation : global::Java.Lang.Object {
		/// <summary>
		/// Cache slot for the Java class reference: FindClass fills it on the first class_ref
		/// access and reuses it after that, so every method ID lookup below runs against the same
		/// class.
		/// </summary>
		internal	static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/webapp/UnityAdsInstrumentation", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding runtime which Java class and managed
		/// type this wrapper stands for, so a managed subclass can be told apart from the bound
		/// class itself.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsInstrumentation); }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer decides whether this peer
		/// takes over the passed JNI reference.
		/// </summary>
		protected UnityAdsInstrumentation (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{}

		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsInstrumentation']/constructor[@name='UnityAdsInstrumentation' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public UnityAdsInstrumentation ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java instance is already attached to this peer, and creating another would leave
			// two Java objects behind one managed object.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs an instance of its own Java counterpart class, found from
			// GetType(), rather than of UnityAdsInstrumentation, so that calls made on the Java
			// side reach the subclass.
			if (GetType () != typeof (UnityAdsInstrumentation)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The constructor ID is looked up once and kept in id_ctor for every later
			// construction.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// The local reference from StartCreateInstance is handed over with TransferLocalRef,
			// so the peer owns it from here on; FinishCreateInstance then runs the Java
			// constructor on that handle.
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		static IntPtr id_gaInstrumentationVideoAbort_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsInstrumentation']/method[@name='gaInstrumentationVideoAbort' and count(parameter)=2 and parameter[1][@type='com.unity3d.ads.android.campaign.UnityAdsCampaign'] and parameter[2][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("gaInstrumentationVideoAbort", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V", "")]
		public static unsafe void GaInstrumentationVideoAbort (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign p0, global::System.Collections.IDictionary p1)
		{
			// A method ID stays valid while its class is loaded, so it is looked up on the first
			// call only and reused from the static field afterwards.
			if (id_gaInstrumentationVideoAbort_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ == IntPtr.Zero)
				id_gaInstrumentationVideoAbort_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "gaInstrumentationVideoAbort", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V");
			// The dictionary is turned into a Java Map local reference because the Java method
			// takes java.util.Map, while p0 is passed as its existing Java handle.
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_gaInstrumentationVideoAbort_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_, new JValue (p0), new JValue (native_p1));
			// Released right after the call, once Java no longer needs the map, so repeated calls
			// do not pile up local references in the current JNI frame.
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_gaInstrumentationVideoCaching_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsInstrumentation']/method[@name='gaInstrumentationVideoCaching' and count(parameter)=2 and parameter[1][@type='com.unity3d.ads.android.campaign.UnityAdsCampaign'] and parameter[2][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("gaInstrumentationVideoCaching", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V", "")]
		public static unsafe void GaInstrumentationVideoCaching (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign p0, global::System.Collections.IDictionary p1)
		{
			// Same steps as GaInstrumentationVideoAbort; only the Java method name that is
			// resolved and called differs, and this method keeps its own cached ID.
			if (id_gaInstrumentationVideoCaching_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ == IntPtr.Zero)
				id_gaInstrumentationVideoCaching_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "gaInstrumentationVideoCaching", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V");
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_gaInstrumentationVideoCaching_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_gaInstrumentationVideoError_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsInstrumentation']/method[@name='gaInstrumentationVideoError' and count(parameter)=2 and parameter[1][@type='com.unity3d.ads.android.campaign.UnityAdsCampaign'] and parameter[2][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("gaInstrumentationVideoError", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V", "")]
		public static unsafe void GaInstrumentationVideoError (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign p0, global::System.Collections.IDictionary p1)
		{
			// Same steps as GaInstrumentationVideoAbort, using its own cached method ID for the
			// Java error method.
			if (id_gaInstrumentationVideoError_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ == IntPtr.Zero)
				id_gaInstrumentationVideoError_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "gaInstrumentationVideoError", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V");
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_gaInstrumentationVideoError_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static IntPtr id_gaInstrumentationVideoPlay_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsInstrumentation']/method[@name='gaInstrumentationVideoPlay' and count(parameter)=2 and parameter[1][@type='com.unity3d.ads.android.campaign.UnityAdsCampaign'] and parameter[2][@type='java.util.Map']]"
		[global::Android.Runtime.Register ("gaInstrumentationVideoPlay", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V", "")]
		public static unsafe void GaInstrumentationVideoPlay (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign p0, global::System.Collections.IDictionary p1)
		{
			// Same steps as GaInstrumentationVideoAbort, using its own cached method ID for the
			// Java play method; the map reference is again freed only after the call returns.
			if (id_gaInstrumentationVideoPlay_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ == IntPtr.Zero)
				id_gaInstrumentationVideoPlay_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "gaInstrumentationVideoPlay", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;Ljava/util/Map;)V");
			IntPtr native_p1 = JavaDictionary.ToLocalJniHandle (p1);
			JNIEnv.CallStaticVoidMethod (class_ref, id_gaInstrumentationVideoPlay_Lcom_unity3d_ads_android_campaign_UnityAdsCampaign_Ljava_util_Map_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}
	}
}
