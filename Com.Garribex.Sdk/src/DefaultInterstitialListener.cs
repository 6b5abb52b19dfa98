/*
 * Exposes a Java interstitial-ad listener class to .NET so C# code can create it or subclass it
 * and override its six callbacks. Each callback has three parts: a static getter that builds and
 * caches a delegate, a static trampoline that Java calls and that turns JNI handles into managed
 * objects, and a public virtual method that calls the Java implementation through JNI. Method IDs
 * and delegates are looked up lazily and cached in static fields shared by all instances. Each
 * virtual method compares the runtime type with ThresholdType to choose between a normal virtual
 * Java call and a nonvirtual call to the Java base implementation.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Garribex.Sdk
{
	/// <summary>
	/// DefaultInterstitialListener class allows for you to create custom listeners in C# or other .NET languages
	/// </summary>
	[Register ("com/garribex/sdk/DefaultInterstitialListener", DoNotGenerateAcw = true)]
	public class DefaultInterstitialListener : Java.Lang.Object, Interstitial.IInterstitialListener
	{
		/// <summary>
		/// Passed by ref to JNIEnv.FindClass in class_ref, so the class lookup is stored here and
		/// reused; it stays zero until class_ref is first read.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Cached JNI method ID of the Java no-argument constructor, filled only on the first
		/// construction of an exact DefaultInterstitialListener.
		/// </summary>
		static IntPtr id_ctor;

		/// <summary>
		/// Each callback pairs a cb_ field, holding the delegate its handler getter creates once,
		/// with an id_ field caching the JNI method ID its virtual method looks up once.
		/// </summary>
		static Delegate cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_;
		static IntPtr id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_;
		static Delegate cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_;
		static IntPtr id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_;
		static Delegate cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_;
		static IntPtr id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_;
		static Delegate cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_;
		static IntPtr id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_;
		static Delegate cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_;
		static IntPtr id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_;
		static Delegate cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_;
		static IntPtr id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_;

		/// <summary>
		/// All method ID lookups on the bound class go through this property, so the class is
		/// resolved on first use.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garribex/sdk/DefaultInterstitialListener", ref java_class_handle);
			}
		}

		/// <summary>
		/// Returned as the class for nonvirtual calls when a subclass invokes a base callback.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Each callback compares GetType() with this; only an exact DefaultInterstitialListener
		/// counts as equal, and any C# subclass does not.
		/// </summary>
		protected override Type ThresholdType {
			get { return typeof (DefaultInterstitialListener); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer tells the base
		/// class how to take ownership of the handle.
		/// </summary>
		protected DefaultInterstitialListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Adding a C# constructor to this type which was originally created for Java as a constructor with no parameters
		[Register (".ctor", "()V", "")]
		public DefaultInterstitialListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java peer is already attached, so constructing another
			// Java object here would replace it.
			if (Handle != IntPtr.Zero)
				return;

			// For a C# subclass the Java object is created from the managed type itself, so Java
			// calls land in the subclass overrides instead of the bound class.
			if (GetType () != typeof (DefaultInterstitialListener)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				// Construction is split into start and finish so the handle is set on this object
				// before the Java constructor runs.
				JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// Only an exact DefaultInterstitialListener reaches here; it is built from the bound
			// class with the cached constructor ID.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Named as the third argument of the Register attribute on InterstitialAdWasRewarded; the
		/// delegate it returns is cached, so every later request gets the same instance.
		/// </summary>
		static Delegate GetInterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_Handler ()
		{
			if (cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ == null)
				cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_);
			return cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_;
		}

		/// <summary>
		/// Called from Java; DoNotTransfer is used because the JNI references belong to the calling
		/// frame, and the call goes through the virtual method so a C# override runs.
		/// </summary>
		static void n_InterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DefaultInterstitialListener __this = Java.Lang.Object.GetObject<DefaultInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Interstitial p0 = Java.Lang.Object.GetObject<Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InterstitialAdWasRewarded (p0);
		}

		/// <summary>
		/// Calling this runs the Java implementation; a subclass overrides it to handle the reward
		/// event in C#.
		/// </summary>
		[Register ("interstitialAdWasRewarded", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_Handler")]
		public virtual unsafe void InterstitialAdWasRewarded (Interstitial p0)
		{
			if (id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
				id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialAdWasRewarded", "(Lcom/garribex/sdk/Interstitial;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			// For an exact DefaultInterstitialListener the Java method is called normally; for a
			// subclass such as one calling base.InterstitialAdWasRewarded, a normal call would
			// dispatch back into the override through the trampoline, so the Java base version is
			// called nonvirtually. That branch looks the method ID up on every call instead of
			// caching it.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "interstitialAdWasRewarded", "(Lcom/garribex/sdk/Interstitial;)V"), __args);
		}

		/// <summary>
		/// Same caching pattern as the other handler getters, with a five-argument delegate because
		/// this callback passes three values besides the JNI environment and target.
		/// </summary>
		static Delegate GetInterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
		{
			if (cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ == null)
				cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_);
			return cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_;
		}

		/// <summary>
		/// Unlike the one-argument trampolines, this one also converts the Java message string to a
		/// .NET string and wraps the Java throwable.
		/// </summary>
		static void n_InterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			DefaultInterstitialListener __this = Java.Lang.Object.GetObject<DefaultInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Interstitial p0 = Java.Lang.Object.GetObject<Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			Java.Lang.Throwable p2 = Java.Lang.Object.GetObject<Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.InterstitialDidFail (p0, p1, p2);
		}

		[Register ("interstitialDidFail", "(Lcom/garribex/sdk/Interstitial;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetInterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_Handler")]
		public virtual unsafe void InterstitialDidFail (Interstitial p0, string p1, Java.Lang.Throwable p2)
		{
			if (id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
				id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "interstitialDidFail", "(Lcom/garribex/sdk/Interstitial;Ljava/lang/String;Ljava/lang/Throwable;)V");
			// The .NET string is turned into a new Java string local reference, which must be
			// released after the call.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// The argument order here must match the JNI signature: interstitial, message,
				// throwable.
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);

				// Same dispatch choice as in InterstitialAdWasRewarded: a virtual call for the
				// exact type, a nonvirtual call to the Java base method for subclasses.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "interstitialDidFail", "(Lcom/garribex/sdk/Interstitial;Ljava/lang/String;Ljava/lang/Throwable;)V"), __args);
			} finally {
				// Runs even when the Java call throws, so the string's local reference is never
				// left behind.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Returns the cached delegate that Java invokes when an ad has been received.
		/// </summary>
		static Delegate GetInterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_Handler ()
		{
			if (cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ == null)
				cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_);
			return cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_;
		}

		/// <summary>
		/// Wraps the JNI handles without taking ownership and forwards to the virtual
		/// InterstitialDidReceiveAd.
		/// </summary>
		static void n_InterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DefaultInterstitialListener __this = Java.Lang.Object.GetObject<DefaultInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Interstitial p0 = Java.Lang.Object.GetObject<Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InterstitialDidReceiveAd (p0);
		}

		[Register ("interstitialDidReceiveAd", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_Handler")]
		public virtual unsafe void InterstitialDidReceiveAd (Interstitial p0)
		{
			// The method ID is fetched from class_ref once and reused for every later exact-type
			// call.
			if (id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
				id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialDidReceiveAd", "(Lcom/garribex/sdk/Interstitial;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "interstitialDidReceiveAd", "(Lcom/garribex/sdk/Interstitial;)V"), __args);
		}

		/// <summary>
		/// Returns the cached delegate bound to the trampoline for the shown event.
		/// </summary>
		static Delegate GetInterstitialDidShow_Lcom_garribex_sdk_Interstitial_Handler ()
		{
			if (cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ == null)
				cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialDidShow_Lcom_garribex_sdk_Interstitial_);
			return cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_;
		}

		/// <summary>
		/// Resolves the managed peer and the interstitial, then calls the virtual method so
		/// overrides run.
		/// </summary>
		static void n_InterstitialDidShow_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DefaultInterstitialListener __this = Java.Lang.Object.GetObject<DefaultInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Interstitial p0 = Java.Lang.Object.GetObject<Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InterstitialDidShow (p0);
		}

		[Register ("interstitialDidShow", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialDidShow_Lcom_garribex_sdk_Interstitial_Handler")]
		public virtual unsafe void InterstitialDidShow (Interstitial p0)
		{
			if (id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
				id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialDidShow", "(Lcom/garribex/sdk/Interstitial;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			// A subclass calling the base method goes through the nonvirtual branch, which avoids
			// re-entering its own override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "interstitialDidShow", "(Lcom/garribex/sdk/Interstitial;)V"), __args);
		}

		/// <summary>
		/// Returns the cached delegate for the dismissal callback, created on the first request.
		/// </summary>
		static Delegate GetInterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_Handler ()
		{
			if (cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ == null)
				cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_);
			return cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_;
		}

		/// <summary>
		/// Forwards the dismissal event from Java to the virtual method on the managed peer.
		/// </summary>
		static void n_InterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DefaultInterstitialListener __this = Java.Lang.Object.GetObject<DefaultInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Interstitial p0 = Java.Lang.Object.GetObject<Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InterstitialWasDismissed (p0);
		}

		[Register ("interstitialWasDismissed", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_Handler")]
		public virtual unsafe void InterstitialWasDismissed (Interstitial p0)
		{
			if (id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
				id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialWasDismissed", "(Lcom/garribex/sdk/Interstitial;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			// Same threshold check as the other callbacks; the nonvirtual branch looks the method
			// ID up on each call.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "interstitialWasDismissed", "(Lcom/garribex/sdk/Interstitial;)V"), __args);
		}

		/// <summary>
		/// Returns the cached delegate for the tap callback, created on the first request.
		/// </summary>
		static Delegate GetInterstitialWasTapped_Lcom_garribex_sdk_Interstitial_Handler ()
		{
			if (cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ == null)
				cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialWasTapped_Lcom_garribex_sdk_Interstitial_);
			return cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_;
		}

		/// <summary>
		/// Converts the handles without taking ownership and calls the virtual
		/// InterstitialWasTapped.
		/// </summary>
		static void n_InterstitialWasTapped_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			DefaultInterstitialListener __this = Java.Lang.Object.GetObject<DefaultInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Interstitial p0 = Java.Lang.Object.GetObject<Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InterstitialWasTapped (p0);
		}

		[Register ("interstitialWasTapped", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialWasTapped_Lcom_garribex_sdk_Interstitial_Handler")]
		public virtual unsafe void InterstitialWasTapped (Interstitial p0)
		{
			// Lazily caches the method ID, as in the other five callbacks.
			if (id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
				id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialWasTapped", "(Lcom/garribex/sdk/Interstitial;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);

			// Exact type takes the virtual Java call; a subclass calling base reaches the Java
			// implementation directly.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_, __args);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "interstitialWasTapped", "(Lcom/garribex/sdk/Interstitial;)V"), __args);
		}
	}
}
