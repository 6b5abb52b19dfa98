/*
 * Connects a Java listener interface with six callbacks to managed code, in both directions
 * through JNI. IApplifierImpactListenerInvoker wraps a Java object that already exists. Its public
 * methods look up Java method IDs on first use and call into Java, while its static n_ methods
 * receive calls from Java and forward them to the managed object registered for the Java instance.
 * IApplifierImpactListenerImplementor goes the other way: it is a managed implementation with its
 * own Java peer, and it turns each callback into an EventHandler call. VideoCompletedEventArgs
 * carries the arguments of the video-completed callback.
 */
using System;
using Android.Runtime;

namespace Com.Applifier.Impact.Android
{
	/// <summary>
	/// Maps this wrapper to the Java interface name; DoNotGenerateAcw marks that no Java-side class
	/// is built for it, because it only wraps Java objects that already exist.
	/// </summary>
	[Register ("com/applifier/impact/android/IApplifierImpactListener", DoNotGenerateAcw=true)]
	internal class IApplifierImpactListenerInvoker : Java.Lang.Object, IApplifierImpactListener {
		/// <summary>
		/// Global reference to the runtime class of the wrapped object, set in the constructor and
		/// released in Dispose; every method ID lookup below resolves against it, so it must stay
		/// valid while the wrapper is in use.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Returns the managed object for a Java handle, which may be an existing peer rather than
		/// a new invoker; transfer says whether the caller's reference is taken over.
		/// </summary>
		public static IApplifierImpactListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IApplifierImpactListener> (handle, transfer);
		}

		/// <summary>
		/// Runs inside the base constructor call, so a handle whose object does not implement the
		/// Java interface is rejected with InvalidCastException before it is wrapped;
		/// java_class_ref is set by the static initializer before this can run.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (String.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
				              JNIEnv.GetClassNameFromInstance (handle), "com.applifier.impact.android.IApplifierImpactListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes it, so a repeated Dispose finds
		/// IntPtr.Zero and skips a second DeleteGlobalRef; the base object is disposed last.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IApplifierImpactListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference valid only in the current JNI frame, so it
			// is promoted to a global reference kept for later calls and the local one is freed at
			// once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			// Reports the wrapped object's concrete class held in class_ref, not the interface
			// class, to the base Java.Lang.Object.
			get { return this.class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IApplifierImpactListenerInvoker); }
		}

		/// <summary>
		/// Shared by all instances and created by the getter below on its first call; it wraps
		/// n_OnCampaignsAvailable so Java can call into managed code.
		/// </summary>
		static Delegate cb_onCampaignsAvailable;
		/// <summary>
		/// Method ID cached per instance, because it is looked up on this instance's class_ref.
		/// </summary>
		IntPtr id_onCampaignsAvailable;
		static Delegate GetOnCampaignsAvailableHandler ()
		{
			if (cb_onCampaignsAvailable == null)
				cb_onCampaignsAvailable = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnCampaignsAvailable);
			return cb_onCampaignsAvailable;
		}

		static void n_OnCampaignsAvailable (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed object for native__this without taking over the reference, since
			// DoNotTransfer leaves it with the Java caller, then calls its OnCampaignsAvailable.
			IApplifierImpactListener __this = Java.Lang.Object.GetObject<IApplifierImpactListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnCampaignsAvailable ();
		}

		public void OnCampaignsAvailable ()
		{
			if (id_onCampaignsAvailable == IntPtr.Zero)
				id_onCampaignsAvailable = JNIEnv.GetMethodID (class_ref, "onCampaignsAvailable", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onCampaignsAvailable);
		}

		/// <summary>
		/// Same pattern as onCampaignsAvailable: a shared delegate for calls from Java, a
		/// per-instance method ID and a method forwarding to Java.
		/// </summary>
		static Delegate cb_onCampaignsFetchFailed;
		IntPtr id_onCampaignsFetchFailed;
		static Delegate GetOnCampaignsFetchFailedHandler ()
		{
			if (cb_onCampaignsFetchFailed == null)
				cb_onCampaignsFetchFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnCampaignsFetchFailed);
			return cb_onCampaignsFetchFailed;
		}

		static void n_OnCampaignsFetchFailed (IntPtr jnienv, IntPtr native__this)
		{
			IApplifierImpactListener __this = Java.Lang.Object.GetObject<IApplifierImpactListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnCampaignsFetchFailed ();
		}

		public void OnCampaignsFetchFailed ()
		{
			if (id_onCampaignsFetchFailed == IntPtr.Zero)
				id_onCampaignsFetchFailed = JNIEnv.GetMethodID (class_ref, "onCampaignsFetchFailed", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onCampaignsFetchFailed);
		}

		static Delegate cb_onImpactClose;
		IntPtr id_onImpactClose;
		static Delegate GetOnImpactCloseHandler ()
		{
			if (cb_onImpactClose == null)
				cb_onImpactClose = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnImpactClose);
			return cb_onImpactClose;
		}

		static void n_OnImpactClose (IntPtr jnienv, IntPtr native__this)
		{
			IApplifierImpactListener __this = Java.Lang.Object.GetObject<IApplifierImpactListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnImpactClose ();
		}

		public void OnImpactClose ()
		{
			if (id_onImpactClose == IntPtr.Zero)
				id_onImpactClose = JNIEnv.GetMethodID (class_ref, "onImpactClose", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onImpactClose);
		}

		static Delegate cb_onImpactOpen;
		IntPtr id_onImpactOpen;
		static Delegate GetOnImpactOpenHandler ()
		{
			if (cb_onImpactOpen == null)
				cb_onImpactOpen = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnImpactOpen);
			return cb_onImpactOpen;
		}

		static void n_OnImpactOpen (IntPtr jnienv, IntPtr native__this)
		{
			IApplifierImpactListener __this = Java.Lang.Object.GetObject<IApplifierImpactListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnImpactOpen ();
		}

		public void OnImpactOpen ()
		{
			if (id_onImpactOpen == IntPtr.Zero)
				id_onImpactOpen = JNIEnv.GetMethodID (class_ref, "onImpactOpen", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onImpactOpen);
		}

		static Delegate cb_onVideoCompleted_Ljava_lang_String_Z;
		IntPtr id_onVideoCompleted_Ljava_lang_String_Z;
		static Delegate GetOnVideoCompleted_Ljava_lang_String_ZHandler ()
		{
			if (cb_onVideoCompleted_Ljava_lang_String_Z == null)
				cb_onVideoCompleted_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnVideoCompleted_Ljava_lang_String_Z);
			return cb_onVideoCompleted_Ljava_lang_String_Z;
		}

		static void n_OnVideoCompleted_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			IApplifierImpactListener __this = Java.Lang.Object.GetObject<IApplifierImpactListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is owned by the caller, so it is read with DoNotTransfer and copied
			// into a managed string before the managed call.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoCompleted (p0, p1);
		}

		public void OnVideoCompleted (string p0, bool p1)
		{
			if (id_onVideoCompleted_Ljava_lang_String_Z == IntPtr.Zero)
				id_onVideoCompleted_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "onVideoCompleted", "(Ljava/lang/String;Z)V");
			// NewString creates a local reference that this method owns; it is deleted after the
			// call so repeated calls do not fill the JNI local reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onVideoCompleted_Ljava_lang_String_Z, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_onVideoStarted;
		IntPtr id_onVideoStarted;
		static Delegate GetOnVideoStartedHandler ()
		{
			if (cb_onVideoStarted == null)
				cb_onVideoStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnVideoStarted);
			return cb_onVideoStarted;
		}

		static void n_OnVideoStarted (IntPtr jnienv, IntPtr native__this)
		{
			IApplifierImpactListener __this = Java.Lang.Object.GetObject<IApplifierImpactListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoStarted ();
		}

		public void OnVideoStarted ()
		{
			if (id_onVideoStarted == IntPtr.Zero)
				id_onVideoStarted = JNIEnv.GetMethodID (class_ref, "onVideoStarted", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onVideoStarted);
		}

		/// <summary>
		/// Names the interface, not the object's concrete class, and is used only by Validate for
		/// the instance check.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/applifier/impact/android/IApplifierImpactListener");
	}

	/// <summary>
	/// Carries the two arguments of onVideoCompleted to EventHandler subscribers; both are fixed at
	/// construction and exposed read-only as P0 and P1.
	/// </summary>
	public class VideoCompletedEventArgs : global::System.EventArgs {
		public VideoCompletedEventArgs (string p0, bool p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}

		bool p1;
		public bool P1 {
			get { return p1; }
		}
	}

	/// <summary>
	/// Registered under this Java class name so that a Java peer exists for the managed listener
	/// and can be handed to Java code.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/applifier/impact/android/IApplifierImpactListenerImplementor")]
	internal sealed class IApplifierImpactListenerImplementor : global::Java.Lang.Object, global::Com.Applifier.Impact.Android.IApplifierImpactListener {

		/// <summary>
		/// Passed as the sender of every event raised below.
		/// </summary>
		object sender;

		public IApplifierImpactListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/applifier/impact/android/IApplifierImpactListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// StartCreateInstance has already allocated the Java peer by its registered name and
			// handed its local reference to the base; this runs the Java no-argument constructor
			// on that handle.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}


		public global::System.EventHandler OnCampaignsAvailableHandler;
		public void OnCampaignsAvailable ()
		{
			// Copying the field to a local first means a handler removed by another thread between
			// the check and the call cannot cause a NullReferenceException; with no handler the
			// callback does nothing.
			var __h = OnCampaignsAvailableHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}


		public global::System.EventHandler OnCampaignsFetchFailedHandler;
		public void OnCampaignsFetchFailed ()
		{
			var __h = OnCampaignsFetchFailedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}


		public global::System.EventHandler OnImpactCloseHandler;
		public void OnImpactClose ()
		{
			var __h = OnImpactCloseHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}


		public global::System.EventHandler OnImpactOpenHandler;
		public void OnImpactOpen ()
		{
			var __h = OnImpactOpenHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}


		/// <summary>
		/// The only handler with typed arguments: p0 and p1 reach subscribers wrapped in
		/// VideoCompletedEventArgs.
		/// </summary>
		public global::System.EventHandler<VideoCompletedEventArgs> OnVideoCompletedHandler;
		public void OnVideoCompleted (string p0, bool p1)
		{
			var __h = OnVideoCompletedHandler;
			if (__h != null)
				__h (sender, new VideoCompletedEventArgs (p0, p1));
		}


		public global::System.EventHandler OnVideoStartedHandler;
		public void OnVideoStarted ()
		{
			var __h = OnVideoStartedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// True only when all six handler fields are null, so no subscriber remains; value is
		/// dereferenced and must not be null.
		/// </summary>
		internal static bool __IsEmpty (IApplifierImpactListenerImplementor value)
		{
			return value.OnCampaignsAvailableHandler == null && value.OnCampaignsFetchFailedHandler == null && value.OnImpactCloseHandler == null && value.OnImpactOpenHandler == null && value.OnVideoCompletedHandler == null && value.OnVideoStartedHandler == null;
		}
	}
}
