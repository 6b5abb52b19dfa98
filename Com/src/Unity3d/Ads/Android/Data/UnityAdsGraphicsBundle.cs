/*
 * Gives managed code access to a Java graphics-bundle class. Four static string fields are read
 * and written through JNI field IDs, and a static method turns a string into an Android Bitmap.
 * Each field or method ID is looked up the first time it is used and cached in a static field next
 * to its member. All of them are resolved against the single class handle held by class_ref.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Data {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsGraphicsBundle']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/data/UnityAdsGraphicsBundle", DoNotGenerateAcw=true)]
	public class UnityAdsGraphicsBundle : global::Java.Lang.Object {
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsGraphicsBundle']/field[@name='ICON_AUDIO_MUTED_32x32']"
		[global::Android.Runtime.Register ("ICON_AUDIO_MUTED_32x32")]
		public static string ICONAUDIOMUTED32x32 {
			// Reads the Java static field. The returned local reference goes to GetString, which
			// copies the text and releases the reference.
			get {
				if (ICON_AUDIO_MUTED_32x32_jfieldId == IntPtr.Zero)
					ICON_AUDIO_MUTED_32x32_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_MUTED_32x32", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ICON_AUDIO_MUTED_32x32_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Assigning writes the Java static field itself, so Java code reading the field sees
			// the new value too.
			set {
				if (ICON_AUDIO_MUTED_32x32_jfieldId == IntPtr.Zero)
					ICON_AUDIO_MUTED_32x32_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_MUTED_32x32", "Ljava/lang/String;");
				// The value is first turned into a new local Java string. After SetStaticField
				// stores it in the field, the local reference is no longer needed.
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, ICON_AUDIO_MUTED_32x32_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		static IntPtr ICON_AUDIO_MUTED_32x32_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsGraphicsBundle']/field[@name='ICON_AUDIO_MUTED_50x50']"
		[global::Android.Runtime.Register ("ICON_AUDIO_MUTED_50x50")]
		public static string ICONAUDIOMUTED50x50 {
			// Uses the same ID lookup and read/write steps as ICONAUDIOMUTED32x32, applied to the
			// 50x50 field.
			get {
				if (ICON_AUDIO_MUTED_50x50_jfieldId == IntPtr.Zero)
					ICON_AUDIO_MUTED_50x50_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_MUTED_50x50", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ICON_AUDIO_MUTED_50x50_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ICON_AUDIO_MUTED_50x50_jfieldId == IntPtr.Zero)
					ICON_AUDIO_MUTED_50x50_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_MUTED_50x50", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, ICON_AUDIO_MUTED_50x50_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		static IntPtr ICON_AUDIO_MUTED_50x50_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsGraphicsBundle']/field[@name='ICON_AUDIO_UNMUTED_32x32']"
		[global::Android.Runtime.Register ("ICON_AUDIO_UNMUTED_32x32")]
		public static string ICONAUDIOUNMUTED32x32 {
			// Uses the same pattern again, on the unmuted 32x32 field.
			get {
				if (ICON_AUDIO_UNMUTED_32x32_jfieldId == IntPtr.Zero)
					ICON_AUDIO_UNMUTED_32x32_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_UNMUTED_32x32", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ICON_AUDIO_UNMUTED_32x32_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ICON_AUDIO_UNMUTED_32x32_jfieldId == IntPtr.Zero)
					ICON_AUDIO_UNMUTED_32x32_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_UNMUTED_32x32", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, ICON_AUDIO_UNMUTED_32x32_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		static IntPtr ICON_AUDIO_UNMUTED_32x32_jfieldId;
		
		// Metadata.xml XPath field reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsGraphicsBundle']/field[@name='ICON_AUDIO_UNMUTED_50x50']"
		[global::Android.Runtime.Register ("ICON_AUDIO_UNMUTED_50x50")]
		public static string ICONAUDIOUNMUTED50x50 {
			// Uses the same pattern again, on the unmuted 50x50 field.
			get {
				if (ICON_AUDIO_UNMUTED_50x50_jfieldId == IntPtr.Zero)
					ICON_AUDIO_UNMUTED_50x50_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_UNMUTED_50x50", "Ljava/lang/String;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ICON_AUDIO_UNMUTED_50x50_jfieldId);
				return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (ICON_AUDIO_UNMUTED_50x50_jfieldId == IntPtr.Zero)
					ICON_AUDIO_UNMUTED_50x50_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ICON_AUDIO_UNMUTED_50x50", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetStaticField (class_ref, ICON_AUDIO_UNMUTED_50x50_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}
		static IntPtr ICON_AUDIO_UNMUTED_50x50_jfieldId;
		
		/// <summary>
		/// Shared class reference for every field and method ID above and below. FindClass fills it
		/// once through the ref parameter.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/data/UnityAdsGraphicsBundle", ref java_class_handle);
			}
		}
		
		/// <summary>
		/// Reports the Java class this wrapper maps to, for use by the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}
		
		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsGraphicsBundle); }
		}
		
		/// <summary>
		/// Wraps an existing Java object, with transfer deciding who owns the passed reference.
		/// </summary>
		protected UnityAdsGraphicsBundle (IntPtr javaReference, JniHandleOwnership transfer) : 
				base (javaReference, transfer)
		{
		}
		
		static IntPtr id_ctor;
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public UnityAdsGraphicsBundle () : 
				base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so construction stops
			// here.
			if (Handle != IntPtr.Zero)
				return;
			
			try {
				// Subclasses get an instance of their own Java type by signature. Only exact
				// UnityAdsGraphicsBundle instances use the cached id_ctor.
				if (GetType () != typeof (UnityAdsGraphicsBundle)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
		
		/// <summary>
		/// Zero until GetBitmapFromString first runs; afterwards it holds the resolved method ID.
		/// </summary>
		static IntPtr id_getBitmapFromString_Ljava_lang_String_;
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.data']/class[@name='UnityAdsGraphicsBundle']/method[@name='getBitmapFromString' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("getBitmapFromString", "(Ljava/lang/String;)Landroid/graphics/Bitmap;", "")]
		public static global::Android.Graphics.Bitmap GetBitmapFromString (string p0)
		{
			if (id_getBitmapFromString_Ljava_lang_String_ == IntPtr.Zero)
				id_getBitmapFromString_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "getBitmapFromString", "(Ljava/lang/String;)Landroid/graphics/Bitmap;");
			// The argument string becomes a local Java reference owned by this method.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue[] __args = new JValue [1];
				__args [0] = new JValue (native_p0);
				// The returned Bitmap reference is wrapped by GetObject, which takes over its
				// local reference.
				global::Android.Graphics.Bitmap __ret = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getBitmapFromString_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Runs even if the Java call throws, so the argument's local reference is always
				// released.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}
		
	}
}
