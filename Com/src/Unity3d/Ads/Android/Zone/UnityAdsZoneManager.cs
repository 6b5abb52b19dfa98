/*
 * Wraps a Java zone manager built from a JSON array and exposes its zones as JSON, the current
 * zone, lookup by string, a count, clearing and setting the current zone. Each call into Java
 * caches its method ID in a static field on first use. It then makes a virtual JNI call when the
 * instance is exactly this type, or a non-virtual call when it is a C# subclass. The cb_ delegates
 * and n_ methods carry calls the other way: Java calls arrive through them and go on to the C#
 * members, so overrides in subclasses take effect.
 */
using Android.Runtime;
using System;
using Org.Json;

namespace Com.Unity3d.Ads.Android.Zone
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/zone/UnityAdsZoneManager", DoNotGenerateAcw=true)]
	public class UnityAdsZoneManager : global::Java.Lang.Object
	{
		/// <summary>
		/// Holds the JNI class reference after the first FindClass through class_ref; every method
		/// ID below is resolved against it.
		/// </summary>
		internal static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/zone/UnityAdsZoneManager", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsZoneManager); }
		}

		/// <summary>
		/// The runtime uses this wrapping constructor for Java objects that already exist; it
		/// creates no new Java instance.
		/// </summary>
		protected UnityAdsZoneManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lorg_json_JSONArray_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='<init>' and count(parameter)=1 and parameter[1][@type='org.json.JSONArray']]"
		[Register (".ctor", "(Lorg/json/JSONArray;)V", "")]
		public UnityAdsZoneManager (global::Org.Json.JSONArray p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java peer is already attached, so this constructor never
			// creates a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			// A C# subclass is created by its own runtime type so the Java object matches it.
			// FinishCreateInstance then runs the Java constructor with the same JSONArray.
			if (GetType () != typeof (UnityAdsZoneManager)) {
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Lorg/json/JSONArray;)V", new JValue (p0)),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Lorg/json/JSONArray;)V", new JValue (p0));
				return;
			}

			// The constructor ID is resolved once and cached. Passing TransferLocalRef to
			// SetHandle lets the wrapper take over the local reference returned by the allocation.
			if (id_ctor_Lorg_json_JSONArray_ == IntPtr.Zero)
				id_ctor_Lorg_json_JSONArray_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lorg/json/JSONArray;)V");
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor_Lorg_json_JSONArray_, new JValue (p0)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lorg_json_JSONArray_, new JValue (p0));
		}

		/// <summary>
		/// Cached method ID for getZonesJson; it stays zero until the getter first runs.
		/// </summary>
		static IntPtr id_getZonesJson;
		public virtual global::Org.Json.JSONArray ZonesJson {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='getZonesJson' and count(parameter)=0]"
			[Register ("getZonesJson", "()Lorg/json/JSONArray;", "GetGetZonesJsonHandler")]
			get { 
				if (id_getZonesJson == IntPtr.Zero)
					id_getZonesJson = JNIEnv.GetMethodID (class_ref, "getZonesJson", "()Lorg/json/JSONArray;");
				// An exact-type instance dispatches virtually. A subclass instance calls the Java
				// getter non-virtually on ThresholdClass and looks the ID up on every call, so a
				// C# override that calls base does not re-enter itself through n_GetZonesJson.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (JNIEnv.CallObjectMethod (Handle, id_getZonesJson), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONArray> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getZonesJson", "()Lorg/json/JSONArray;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// CurrentZone uses the same caching and dispatch as ZonesJson and returns the Java object
		/// wrapped as UnityAdsZone, with the wrapper taking ownership of the local reference.
		/// </summary>
		static IntPtr id_getCurrentZone;
		public virtual global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone CurrentZone {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='getCurrentZone' and count(parameter)=0]"
			[Register ("getCurrentZone", "()Lcom/unity3d/ads/android/zone/UnityAdsZone;", "GetGetCurrentZoneHandler")]
			get { 
				if (id_getCurrentZone == IntPtr.Zero)
					id_getCurrentZone = JNIEnv.GetMethodID (class_ref, "getCurrentZone", "()Lcom/unity3d/ads/android/zone/UnityAdsZone;");
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone> (JNIEnv.CallObjectMethod (Handle, id_getCurrentZone), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentZone", "()Lcom/unity3d/ads/android/zone/UnityAdsZone;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Clear returns nothing, so only the void JNI call variants are used.
		/// </summary>
		static IntPtr id_clear;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='clear' and count(parameter)=0]"
		[Register ("clear", "()V", "GetClearHandler")]
		public virtual  unsafe void Clear ()
		{
			if (id_clear == IntPtr.Zero)
				id_clear = JNIEnv.GetMethodID (class_ref, "clear", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_clear);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "clear", "()V"));
		}

		/// <summary>
		/// The signature (Ljava/lang/String;)Z takes a Java String and returns a boolean, which is
		/// passed straight back to the caller.
		/// </summary>
		static IntPtr id_setCurrentZone_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='setCurrentZone' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setCurrentZone", "(Ljava/lang/String;)Z", "GetSetCurrentZone_Ljava_lang_String_Handler")]
		public virtual  unsafe bool SetCurrentZone (string p0)
		{
			if (id_setCurrentZone_Ljava_lang_String_ == IntPtr.Zero)
				id_setCurrentZone_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCurrentZone", "(Ljava/lang/String;)Z");
			// The C# string is copied into a new Java string local reference, which has to be
			// freed once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod (Handle, id_setCurrentZone_Ljava_lang_String_, new JValue (native_p0));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCurrentZone", "(Ljava/lang/String;)Z"), new JValue (native_p0));
			// Deleting the local reference after the call keeps repeated calls from filling the
			// JNI local reference table.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// zoneCount returns a Java int (signature ()I), which maps straight to a C# int with no
		/// wrapping.
		/// </summary>
		static IntPtr id_zoneCount;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='zoneCount' and count(parameter)=0]"
		[Register ("zoneCount", "()I", "GetZoneCountHandler")]
		public virtual  unsafe int ZoneCount ()
		{
			if (id_zoneCount == IntPtr.Zero)
				id_zoneCount = JNIEnv.GetMethodID (class_ref, "zoneCount", "()I");

			if (GetType () == ThresholdType)
				return JNIEnv.CallIntMethod (Handle, id_zoneCount);
			else
				return JNIEnv.CallNonvirtualIntMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "zoneCount", "()I"));
		}

		/// <summary>
		/// GetZone follows the same pattern as SetCurrentZone but returns an object. The string
		/// argument is created and freed around the call, and the result is wrapped before the
		/// argument reference is deleted.
		/// </summary>
		static IntPtr id_getZone_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.zone']/class[@name='UnityAdsZoneManager']/method[@name='getZone' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getZone", "(Ljava/lang/String;)Lcom/unity3d/ads/android/zone/UnityAdsZone;", "GetGetZone_Ljava_lang_String_Handler")]
		public virtual  unsafe global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone GetZone (string p0)
		{
			if (id_getZone_Ljava_lang_String_ == IntPtr.Zero)
				id_getZone_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getZone", "(Ljava/lang/String;)Lcom/unity3d/ads/android/zone/UnityAdsZone;");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone __ret;
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone> (JNIEnv.CallObjectMethod (Handle, id_getZone_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZone> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getZone", "(Ljava/lang/String;)Lcom/unity3d/ads/android/zone/UnityAdsZone;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// These delegates are created lazily, one for each Java-callable member. Each one is built
		/// on its first request by its handler getter and kept for reuse.
		/// </summary>
		static Delegate cb_getCurrentZone;
		static Delegate cb_getZonesJson;
		static Delegate cb_clear;
		static Delegate cb_getZone_Ljava_lang_String_;
		static Delegate cb_setCurrentZone_Ljava_lang_String_;
		static Delegate cb_zoneCount;

		/// <summary>
		/// Returns the delegate the runtime binds when Java calls getCurrentZone; the Register
		/// connector GetGetCurrentZoneHandler names this getter.
		/// </summary>
		static Delegate GetGetCurrentZoneHandler ()
		{
			if (cb_getCurrentZone == null)
				cb_getCurrentZone = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentZone);
			return cb_getCurrentZone;
		}

		/// <summary>
		/// Java's this arrives as native__this. GetObject finds or creates its C# wrapper without
		/// taking ownership, and the property's value is turned into a local JNI reference for Java
		/// to receive.
		/// </summary>
		static IntPtr n_GetCurrentZone (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CurrentZone);
		}

		static Delegate GetGetZonesJsonHandler ()
		{
			if (cb_getZonesJson == null)
				cb_getZonesJson = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetZonesJson);
			return cb_getZonesJson;
		}

		/// <summary>
		/// Works like n_GetCurrentZone, but reads ZonesJson and hands the JSONArray back to Java as
		/// a local reference.
		/// </summary>
		static IntPtr n_GetZonesJson (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ZonesJson);
		}

		static Delegate GetClearHandler ()
		{
			if (cb_clear == null)
				cb_clear = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Clear);
			return cb_clear;
		}

		/// <summary>
		/// This is a void callback, so nothing goes back to Java once the C# Clear finishes.
		/// </summary>
		static void n_Clear (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Clear ();
		}

		static Delegate GetGetZone_Ljava_lang_String_Handler ()
		{
			if (cb_getZone_Ljava_lang_String_ == null)
				cb_getZone_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetZone_Ljava_lang_String_);
			return cb_getZone_Ljava_lang_String_;
		}

		static IntPtr n_GetZone_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java string is read into a C# string without taking ownership, because
			// the reference belongs to the Java caller.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetZone (p0));
			return __ret;
		}

		static Delegate GetSetCurrentZone_Ljava_lang_String_Handler ()
		{
			if (cb_setCurrentZone_Ljava_lang_String_ == null)
				cb_setCurrentZone_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SetCurrentZone_Ljava_lang_String_);
			return cb_setCurrentZone_Ljava_lang_String_;
		}

		/// <summary>
		/// Passes a Java setCurrentZone call to the C# SetCurrentZone, whose bool result becomes
		/// the JNI boolean return.
		/// </summary>
		static bool n_SetCurrentZone_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetCurrentZone (p0);
			return __ret;
		}

		static Delegate GetZoneCountHandler ()
		{
			if (cb_zoneCount == null)
				cb_zoneCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ZoneCount);
			return cb_zoneCount;
		}

		/// <summary>
		/// Returns the int from the C# ZoneCount unchanged; a primitive needs no reference
		/// conversion.
		/// </summary>
		static int n_ZoneCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Zone.UnityAdsZoneManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			int __ret = __this.ZoneCount ();
			return __ret;
		}

	}
}
