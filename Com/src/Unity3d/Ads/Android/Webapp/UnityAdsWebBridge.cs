/*
 * Wraps a Java web bridge object so that C# can construct it with a listener and call its
 * handleWebEvent method, and so that managed subclasses can override that method for calls that
 * come from Java. A call from C# goes through HandleWebEvent into Java. A call from Java reaches
 * an override through the delegate returned by
 * GetHandleWebEvent_Ljava_lang_String_Ljava_lang_String_Handler, which runs n_HandleWebEvent; that
 * method finds the managed peer and calls HandleWebEvent virtually.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Webapp {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsWebBridge']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/webapp/UnityAdsWebBridge", DoNotGenerateAcw=true)]
	public class UnityAdsWebBridge : global::Java.Lang.Object {
		internal	static IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/webapp/UnityAdsWebBridge", ref java_class_handle);
			}
		}
		
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsWebBridge); }
		}

		protected UnityAdsWebBridge (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{}

		static IntPtr id_ctor_Lcom_unity3d_ads_android_webapp_IUnityAdsWebBridgeListener_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsWebBridge']/constructor[@name='UnityAdsWebBridge' and count(parameter)=1 and parameter[1][@type='com.unity3d.ads.android.webapp.IUnityAdsWebBridgeListener']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/unity3d/ads/android/webapp/IUnityAdsWebBridgeListener;)V", "")]
		public unsafe UnityAdsWebBridge (global::Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListener p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Subclasses get an instance of their own Java counterpart class so that Java calls to
			// handleWebEvent reach the managed override; the listener is passed to both
			// construction steps.
			if (GetType () != typeof (UnityAdsWebBridge)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Lcom/unity3d/ads/android/webapp/IUnityAdsWebBridgeListener;)V", new JValue (p0)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Lcom/unity3d/ads/android/webapp/IUnityAdsWebBridgeListener;)V", new JValue (p0));
				return;
			}

			if (id_ctor_Lcom_unity3d_ads_android_webapp_IUnityAdsWebBridgeListener_ == IntPtr.Zero)
				id_ctor_Lcom_unity3d_ads_android_webapp_IUnityAdsWebBridgeListener_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/unity3d/ads/android/webapp/IUnityAdsWebBridgeListener;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_unity3d_ads_android_webapp_IUnityAdsWebBridgeListener_, new JValue (p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_unity3d_ads_android_webapp_IUnityAdsWebBridgeListener_, new JValue (p0));
		}

		/// <summary>
		/// The callback delegate is created once and reused every time the handleWebEvent connector
		/// is asked for it.
		/// </summary>
		static Delegate cb_handleWebEvent_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetHandleWebEvent_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_handleWebEvent_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_handleWebEvent_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_HandleWebEvent_Ljava_lang_String_Ljava_lang_String_);
			return cb_handleWebEvent_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point from Java: it looks up the managed peer for the Java this reference without
		/// taking ownership, converts both Java strings, and returns the override's result to Java
		/// as its boolean.
		/// </summary>
		static bool n_HandleWebEvent_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			UnityAdsWebBridge __this = global::Java.Lang.Object.GetObject<UnityAdsWebBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.HandleWebEvent (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_handleWebEvent_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.webapp']/class[@name='UnityAdsWebBridge']/method[@name='handleWebEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("handleWebEvent", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetHandleWebEvent_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool HandleWebEvent (string p0, string p1)
		{
			if (id_handleWebEvent_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_handleWebEvent_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "handleWebEvent", "(Ljava/lang/String;Ljava/lang/String;)Z");
			// Both strings become Java local references that must live until the call returns;
			// they are deleted just after it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			bool __ret;
			// When the object is exactly UnityAdsWebBridge, a normal virtual call is made. For a
			// subclass, a virtual call would route back through Java into the managed override and
			// recurse, so the Java base implementation is called non-virtually instead. That path
			// looks up its method ID on every call rather than caching it.
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_handleWebEvent_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "handleWebEvent", "(Ljava/lang/String;Ljava/lang/String;)Z"), new JValue (native_p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}
	}
}
