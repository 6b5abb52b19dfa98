/*
 * Exposes a Java class holding one boolean constant as a managed type, creating or adopting its
 * Java object through JNI.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object {

		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass is given java_class_handle by ref so the class lookup result is kept in that
		/// field between calls.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/BuildConfig", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BuildConfig); }
		}

		/// <summary>
		/// Adopts an existing Java object instead of creating one.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static IntPtr id_ctor;

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.unity3d.ads.android']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public BuildConfig ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object is already attached, so no new one is made.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs its own Java peer, so the instance is created from the
			// runtime type rather than from this class's constructor ID.
			if (GetType () != typeof (BuildConfig)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// The constructor ID is cached in a static field after the first lookup.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.unity3d.ads.android']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = false;
	}
}
