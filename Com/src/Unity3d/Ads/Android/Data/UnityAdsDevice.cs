/*
 * Exposes a Java device-information class to managed code. Each static property or method looks up
 * a JNI method ID the first time it is used. It then calls the matching static Java method on the
 * class reference from class_ref and converts the result to a managed string, int, bool or
 * NetworkInterface wrapper. All members share the one cached class handle, and each Java method
 * has its own static ID field that stays zero until its first call. Apart from those cached
 * handles no managed state is kept, so every read calls into Java again.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Data {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsDevice']"
	[global::Android.Runtime.Register("com/unity3d/ads/android/data/UnityAdsDevice", DoNotGenerateAcw=true)]
	public class UnityAdsDevice : global::Java.Lang.Object {
		
		/// <summary>
		/// Cached JNI class reference. It is zero until class_ref first runs, and after that
		/// FindClass reuses it through the ref parameter.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/data/UnityAdsDevice", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// maps to, for use by the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsDevice); }
		}
		
		/// <summary>
		/// Wraps an existing Java object. transfer says whether this wrapper takes over the passed
		/// reference or leaves its ownership with the caller.
		/// </summary>
		protected UnityAdsDevice (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}
		
		/// <summary>
		/// Method ID of the Java no-argument constructor. It is looked up on the first direct
		/// construction and reused afterwards.
		/// </summary>
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public UnityAdsDevice () : 
				base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object already exists for this instance, so creating a
			// second one is skipped.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// A managed subclass creates an instance of its own Java type, found from
				// GetType() with the "()V" signature, not of this Java class. Only exact
				// UnityAdsDevice instances go on to use id_ctor.
				if (GetType () != typeof (UnityAdsDevice)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// The object is allocated first, SetHandle takes over the local reference, and
				// only then does FinishCreateInstance run the Java constructor.
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
		
		public static string AdvertisingTrackingId {
			[global::Android.Runtime.Register ("getAdvertisingTrackingId", "()Ljava/lang/String;", "GetGetAdvertisingTrackingIdHandler")]
			get {
				// A zero ID means it has not been looked up yet, so the first read resolves the
				// method by name and signature and later reads reuse it. Every accessor and method
				// in this class follows the same pattern.
				if (id_getAdvertisingTrackingId == IntPtr.Zero)
					id_getAdvertisingTrackingId = JNIEnv.GetStaticMethodID (class_ref, "getAdvertisingTrackingId", "()Ljava/lang/String;");
				try {
					
					// TransferLocalRef lets GetString release the Java string's local reference
					// after copying its text into a managed string.
					string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getAdvertisingTrackingId), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getAdvertisingTrackingId;
		
		public static string AndroidSerial {
			[global::Android.Runtime.Register ("getAndroidSerial", "()Ljava/lang/String;", "GetGetAndroidSerialHandler")]
			get {
				if (id_getAndroidSerial == IntPtr.Zero)
					id_getAndroidSerial = JNIEnv.GetStaticMethodID (class_ref, "getAndroidSerial", "()Ljava/lang/String;");
				try {
					
					string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getAndroidSerial), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getAndroidSerial;
		
		public static string ConnectionType {
			[global::Android.Runtime.Register ("getConnectionType", "()Ljava/lang/String;", "GetGetConnectionTypeHandler")]
			get {
				if (id_getConnectionType == IntPtr.Zero)
					id_getConnectionType = JNIEnv.GetStaticMethodID (class_ref, "getConnectionType", "()Ljava/lang/String;");
				try {
					
					string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getConnectionType), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getConnectionType;
		
		public static int DeviceType {
			[global::Android.Runtime.Register ("getDeviceType", "()I", "GetGetDeviceTypeHandler")]
			get {
				if (id_getDeviceType == IntPtr.Zero)
					id_getDeviceType = JNIEnv.GetStaticMethodID (class_ref, "getDeviceType", "()I");
				try {
					
					// An int result ("()I") comes back as a primitive, so there is no reference to
					// convert or release.
					int __ret = JNIEnv.CallStaticIntMethod  (class_ref, id_getDeviceType);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getDeviceType;
		
		public static string HardwareVersion {
			[global::Android.Runtime.Register ("getHardwareVersion", "()Ljava/lang/String;", "GetGetHardwareVersionHandler")]
			get {
				if (id_getHardwareVersion == IntPtr.Zero)
					id_getHardwareVersion = JNIEnv.GetStaticMethodID (class_ref, "getHardwareVersion", "()Ljava/lang/String;");
				try {
					
					string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getHardwareVersion), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getHardwareVersion;
		
		public static bool IsLimitAdTrackingEnabled {
			[global::Android.Runtime.Register ("isLimitAdTrackingEnabled", "()Z", "GetIsLimitAdTrackingEnabledHandler")]
			get {
				if (id_isLimitAdTrackingEnabled == IntPtr.Zero)
					id_isLimitAdTrackingEnabled = JNIEnv.GetStaticMethodID (class_ref, "isLimitAdTrackingEnabled", "()Z");
				try {
					
					// Boolean results ("()Z") likewise come back directly with no reference to
					// release.
					bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isLimitAdTrackingEnabled);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_isLimitAdTrackingEnabled;
		
		public static bool IsUsingWifi {
			[global::Android.Runtime.Register ("isUsingWifi", "()Z", "GetIsUsingWifiHandler")]
			get {
				if (id_isUsingWifi == IntPtr.Zero)
					id_isUsingWifi = JNIEnv.GetStaticMethodID (class_ref, "isUsingWifi", "()Z");
				try {
					
					bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isUsingWifi);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_isUsingWifi;
		
		public static string MacAddress {
			[global::Android.Runtime.Register ("getMacAddress", "()Ljava/lang/String;", "GetGetMacAddressHandler")]
			get {
				if (id_getMacAddress == IntPtr.Zero)
					id_getMacAddress = JNIEnv.GetStaticMethodID (class_ref, "getMacAddress", "()Ljava/lang/String;");
				try {
					
					string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getMacAddress), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getMacAddress;
		
		public static int ScreenDensity {
			[global::Android.Runtime.Register ("getScreenDensity", "()I", "GetGetScreenDensityHandler")]
			get {
				if (id_getScreenDensity == IntPtr.Zero)
					id_getScreenDensity = JNIEnv.GetStaticMethodID (class_ref, "getScreenDensity", "()I");
				try {
					
					int __ret = JNIEnv.CallStaticIntMethod  (class_ref, id_getScreenDensity);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getScreenDensity;
		
		public static int ScreenSize {
			[global::Android.Runtime.Register ("getScreenSize", "()I", "GetGetScreenSizeHandler")]
			get {
				if (id_getScreenSize == IntPtr.Zero)
					id_getScreenSize = JNIEnv.GetStaticMethodID (class_ref, "getScreenSize", "()I");
				try {
					
					int __ret = JNIEnv.CallStaticIntMethod  (class_ref, id_getScreenSize);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getScreenSize;
		
		public static string SoftwareVersion {
			[global::Android.Runtime.Register ("getSoftwareVersion", "()Ljava/lang/String;", "GetGetSoftwareVersionHandler")]
			get {
				if (id_getSoftwareVersion == IntPtr.Zero)
					id_getSoftwareVersion = JNIEnv.GetStaticMethodID (class_ref, "getSoftwareVersion", "()Ljava/lang/String;");
				try {
					
					string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getSoftwareVersion), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
				}
			}
		}
		static IntPtr id_getSoftwareVersion;
		/// <summary>
		/// Cached IDs for the methods that take one argument. Each is resolved with its full JNI
		/// signature, including the parameter type.
		/// </summary>
		static IntPtr id_buildMacAddressFromInterface_Ljava_net_NetworkInterface_;
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsDevice']/method[@name='buildMacAddressFromInterface' and count(parameter)=1 and parameter[1][@type='java.net.NetworkInterface']]"
		[global::Android.Runtime.Register ("buildMacAddressFromInterface", "(Ljava/net/NetworkInterface;)Ljava/lang/String;", "")]
		public static string BuildMacAddressFromInterface (global::Java.Net.NetworkInterface p0)
		{
			if (id_buildMacAddressFromInterface_Ljava_net_NetworkInterface_ == IntPtr.Zero)
				id_buildMacAddressFromInterface_Ljava_net_NetworkInterface_ = JNIEnv.GetStaticMethodID (class_ref, "buildMacAddressFromInterface", "(Ljava/net/NetworkInterface;)Ljava/lang/String;");
			try {
				JValue[] __args = new JValue [1];
				// The existing handle of the NetworkInterface wrapper is passed as is, so no new
				// local reference is created and none needs deleting.
				__args [0] = new JValue (p0);
				string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_buildMacAddressFromInterface_Ljava_net_NetworkInterface_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}
		static IntPtr id_getAndroidId_Z;
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsDevice']/method[@name='getAndroidId' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("getAndroidId", "(Z)Ljava/lang/String;", "")]
		public static string GetAndroidId (bool p0)
		{
			if (id_getAndroidId_Z == IntPtr.Zero)
				id_getAndroidId_Z = JNIEnv.GetStaticMethodID (class_ref, "getAndroidId", "(Z)Ljava/lang/String;");
			try {
				JValue[] __args = new JValue [1];
				// The bool crosses to Java as a JNI boolean inside the one-element argument array.
				__args [0] = new JValue (p0);
				string __ret = JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getAndroidId_Z, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
			}
		}
		static IntPtr id_getInterfaceFor_Ljava_lang_String_;
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsDevice']/method[@name='getInterfaceFor' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getInterfaceFor", "(Ljava/lang/String;)Ljava/net/NetworkInterface;", "")]
		public static global::Java.Net.NetworkInterface GetInterfaceFor (string p0)
		{
			if (id_getInterfaceFor_Ljava_lang_String_ == IntPtr.Zero)
				id_getInterfaceFor_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getInterfaceFor", "(Ljava/lang/String;)Ljava/net/NetworkInterface;");
			// The managed string is copied into a new Java string before the call, and this method
			// owns that local reference.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// GetObject wraps the returned reference as a NetworkInterface and takes over its
				// local reference.
				global::Java.Net.NetworkInterface __ret = global::Java.Lang.Object.GetObject<global::Java.Net.NetworkInterface> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getInterfaceFor_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Deleting in finally frees the argument string even when the Java call throws, so
				// repeated calls do not pile up local references.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
	}
}
