/*
 * Wraps a Java zone subclass so that C# can build it from a JSON object and read its item manager.
 * The constructor adopts an existing handle, or else creates the Java instance by a path that
 * depends on whether the runtime type is this class or a C# subclass. ItemManager calls into Java,
 * and n_ItemManager lets Java call an overriding C# ItemManager. Class and method IDs are cached
 * in static fields after their first lookup.
 */
using System;
using Com.Unity3d.Ads.Android.Item;
using Android.Runtime;
using Com.Applifier.Impact.Android;
using Java.Lang;
using Org.Json;
using Android.Content;
using Com.Unity3d.Ads.Android.Campaign;
using Com.Unity3d.Ads.Android.Cache;
using Com.Unity3d.Ads.Android.Data;
using Com.Unity3d.Ads.Android.View;

namespace Com.Unity3d.Ads.Android.Zone
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsIncentivizedZone']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/zone/UnityAdsIncentivizedZone", DoNotGenerateAcw=true)]
	public class UnityAdsIncentivizedZone : global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone
	{
		/// <summary>
		/// Holds the cached JNI class reference, filled by FindClass on the first access to
		/// class_ref and reused after that.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/zone/UnityAdsIncentivizedZone", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsIncentivizedZone); }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap an existing Java object; transfer says whether
		/// the wrapper takes ownership of the reference.
		/// </summary>
		protected UnityAdsIncentivizedZone (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lorg_json_JSONObject_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsIncentivizedZone']/method[@name='<init>' and count(parameter)=1 and parameter[1][@type='org.json.JSONObject']"
		[Register (".ctor", "(Lorg/json/JSONObject;)V", "")]
		public UnityAdsIncentivizedZone (global::Org.Json.JSONObject p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the Java peer exists and no second instance is created.
			if (Handle != IntPtr.Zero)
				return;

			// A C# subclass is created by its runtime type, so the Java object is built for that
			// subclass rather than for UnityAdsIncentivizedZone.
			if (GetType () != typeof (UnityAdsIncentivizedZone)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lorg/json/JSONObject;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lorg/json/JSONObject;)V", new JValue (p0));
				return;
			}

			// The constructor ID is looked up once and reused by later constructions.
			if (id_ctor_Lorg_json_JSONObject_ == IntPtr.Zero)
				id_ctor_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lorg/json/JSONObject;)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lorg_json_JSONObject_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lorg_json_JSONObject_, new JValue (p0));
		}

		static Delegate cb_itemManager;

		static Delegate GetItemManagerHandler ()
		{
			if (cb_itemManager == null)
				cb_itemManager = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ItemManager);
			return cb_itemManager;
		}

		/// <summary>
		/// Java calls to itemManager enter here. The Java this is wrapped without taking ownership,
		/// the C# method (which may be overridden) runs, and its result goes back as a local JNI
		/// reference.
		/// </summary>
		static IntPtr n_ItemManager (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsIncentivizedZone __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsIncentivizedZone> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ItemManager ());
		}

		static IntPtr id_itemManager;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsIncentivizedZone']/method[@name='itemManager' and count(parameter)=0]"
		[Register ("itemManager", "()Lcom/unity3d/ads/android/item/UnityAdsRewardItemManager;", "GetItemManagerHandler")]
		public virtual global::Com.Unity3d.Ads.Android.Item.UnityAdsRewardItemManager ItemManager ()
		{
			if (id_itemManager == IntPtr.Zero)
				id_itemManager = JNIEnv.GetMethodID (class_ref, "itemManager", "()Lcom/unity3d/ads/android/item/UnityAdsRewardItemManager;");

			// An exact-type instance makes a virtual call. A subclass calls the Java method
			// non-virtually, so an override that calls base does not loop back through
			// n_ItemManager.
			if (GetType () == ThresholdType)
				return global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Item.UnityAdsRewardItemManager> (JNIEnv.CallObjectMethod (Handle, id_itemManager), JniHandleOwnership.TransferLocalRef);
			else
				return global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Item.UnityAdsRewardItemManager> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "itemManager", "()Lcom/unity3d/ads/android/item/UnityAdsRewardItemManager;")), JniHandleOwnership.TransferLocalRef);
		}
	}
}
