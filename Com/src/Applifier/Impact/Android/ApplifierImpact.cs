/*
 * Exposes a Java class to C# by forwarding each constructor, property and method over JNI to the
 * Java object behind Handle. It also provides static native callbacks through which Java calls
 * back into C# overrides. Each instance member caches its JNI method ID in a static field on first
 * use. It then calls the Java method virtually, or nonvirtually when the object is a managed
 * subclass. Static members call the class directly with no subclass check. The six events at the
 * end share one listener object, which is handed to SetImpactListener on first subscription and
 * replaced by null once the last handler is removed.
 */
using System.Text;
using System.Collections.Generic;

using Android.Runtime;
using Com.Unity3d.Ads.Android;
using Com.Applifier.Impact.Android;
using System;
using System.Collections;
using Java.Lang;
using Java.Util;
using Android.Views;

namespace Com.Applifier.Impact.Android
{
	// Metadata.xml XPath class reference path: /api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']
	[global::Android.Runtime.Register ("com/applifier/impact/android/ApplifierImpact", DoNotGenerateAcw=true)]
	public class ApplifierImpact : Java.Lang.Object, global::Com.Unity3d.Ads.Android.IUnityAdsListener {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_OPTION_GAMERSID_KEY']"
		[Register ("APPLIFIER_IMPACT_OPTION_GAMERSID_KEY")]
		public const string ApplifierImpactOptionGamersidKey = (string) "sid";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_OPTION_MUTE_VIDEO_SOUNDS']"
		[Register ("APPLIFIER_IMPACT_OPTION_MUTE_VIDEO_SOUNDS")]
		public const string ApplifierImpactOptionMuteVideoSounds = (string) "muteVideoSounds";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_OPTION_NOOFFERSCREEN_KEY']"
		[Register ("APPLIFIER_IMPACT_OPTION_NOOFFERSCREEN_KEY")]
		public const string ApplifierImpactOptionNoofferscreenKey = (string) "noOfferScreen";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_OPTION_OPENANIMATED_KEY']"
		[Register ("APPLIFIER_IMPACT_OPTION_OPENANIMATED_KEY")]
		public const string ApplifierImpactOptionOpenanimatedKey = (string) "openAnimated";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_OPTION_VIDEO_USES_DEVICE_ORIENTATION']"
		[Register ("APPLIFIER_IMPACT_OPTION_VIDEO_USES_DEVICE_ORIENTATION")]
		public const string ApplifierImpactOptionVideoUsesDeviceOrientation = (string) "useDeviceOrientationForVideo";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_REWARDITEM_NAME_KEY']"
		[Register ("APPLIFIER_IMPACT_REWARDITEM_NAME_KEY")]
		public const string ApplifierImpactRewarditemNameKey = (string) "name";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='APPLIFIER_IMPACT_REWARDITEM_PICTURE_KEY']"
		[Register ("APPLIFIER_IMPACT_REWARDITEM_PICTURE_KEY")]
		public const string ApplifierImpactRewarditemPictureKey = (string) "picture";

		/// <summary>
		/// Cached JNI field ID for the Java static field "instance". IntPtr.Zero means it has not
		/// been resolved yet, so the first getter or setter call looks it up and later calls reuse
		/// it.
		/// </summary>
		static IntPtr instance_jfieldId;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/field[@name='instance']"
		[Register ("instance")]
		public static Com.Applifier.Impact.Android.ApplifierImpact Instance {
			// Reads the Java static field through class_ref and returns its managed wrapper. The
			// descriptor string must match the Java field's declared type exactly, or the field
			// lookup fails.
			get {
				if (instance_jfieldId == IntPtr.Zero)
					instance_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "instance", "Lcom/applifier/impact/android/ApplifierImpact;");
				IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, instance_jfieldId);
				// GetStaticObjectField yields a new local reference. TransferLocalRef hands that
				// reference to the wrapper lookup, which releases it, so repeated reads do not
				// pile up references in the JNI local frame.
				return global::Java.Lang.Object.GetObject<Com.Applifier.Impact.Android.ApplifierImpact> (__ret, JniHandleOwnership.TransferLocalRef);
			}
			// Writes the Java static field itself, so Java code reading "instance" sees the new
			// value as well as the getter above.
			set {
				if (instance_jfieldId == IntPtr.Zero)
					instance_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "instance", "Lcom/applifier/impact/android/ApplifierImpact;");
				// A temporary local reference is made for the value, stored, then deleted right
				// after. Once set, the field holds its own reference, and the local one would
				// otherwise linger until control returns to Java.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetStaticField (class_ref, instance_jfieldId, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Receives the global class reference that FindClass fills in on first use. Every JNI
		/// lookup in this class goes through class_ref, and the field is internal, so code
		/// elsewhere in the assembly can read it too.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass resolves the class by its slash-separated Java name only while
		/// java_class_handle is still zero, storing the result through the ref parameter. Later
		/// reads return the cached handle.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/applifier/impact/android/ApplifierImpact", ref java_class_handle);
			}
		}

		/// <summary>
		/// Names the Java class whose own method bodies the nonvirtual calls invoke. Paired with
		/// ThresholdType, it marks where Java dispatch stops and this class's Java implementation
		/// begins.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get {
				return class_ref;
			}
		}

		/// <summary>
		/// Each instance member compares GetType() with this value. Equal means a plain instance,
		/// so a normal virtual JNI call is enough. Different means a managed subclass, which needs
		/// the nonvirtual route so it does not re-enter its own override.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get {
				return typeof (ApplifierImpact);
			}
		}

		/// <summary>
		/// Wraps a Java object that already exists, as when the runtime surfaces one to C# through
		/// GetObject, for example from the Instance getter. transfer tells the base class whether
		/// to take over the given reference or leave it with the caller.
		/// </summary>
		protected ApplifierImpact (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cached ID of the three-argument Java constructor. It is resolved once and used only when
		/// the object is exactly this class, because subclasses construct their own Java peer type.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Ljava_lang_String_Lcom_applifier_impact_android_IApplifierImpactListener_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/constructor[@name='ApplifierImpact' and count(parameter)=3 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.applifier.impact.android.IApplifierImpactListener']]"
		[Register (".ctor", "(Landroid/app/Activity;Ljava/lang/String;Lcom/applifier/impact/android/IApplifierImpactListener;)V", "")]
		public unsafe ApplifierImpact (global::Android.App.Activity p0, string p1, global::Com.Applifier.Impact.Android.IApplifierImpactListener p2)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object came first and this constructor
			// is attaching its managed peer. Creating a second Java object here would orphan the
			// first one.
			if (Handle != IntPtr.Zero)
				return;

			// The string must become a Java string before either branch can pass it, and each
			// branch deletes it when done. The activity and listener go across as handles of
			// existing objects and need no cleanup.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// A managed subclass gets an instance of its own Java peer class, found from GetType()
			// and the signature, so Java-side overrides route back to the subclass. The cached
			// constructor ID below would build the wrong Java type.
			if (GetType () != typeof (ApplifierImpact)) {
				// Creation is split in two. StartCreateInstance allocates the object and SetHandle
				// binds it to this wrapper before FinishCreateInstance runs the Java constructor,
				// so callbacks made during construction already find the managed peer.
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Ljava/lang/String;Lcom/applifier/impact/android/IApplifierImpactListener;)V", new JValue (p0), new JValue (native_p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Ljava/lang/String;Lcom/applifier/impact/android/IApplifierImpactListener;)V", new JValue (p0), new JValue (native_p1), new JValue (p2));
				JNIEnv.DeleteLocalRef (native_p1);
				return;
			}

			// Reached only for exact instances of this class. It resolves "<init>" with the
			// three-parameter signature once and reuses the ID for every later construction.
			if (id_ctor_Landroid_app_Activity_Ljava_lang_String_Lcom_applifier_impact_android_IApplifierImpactListener_ == IntPtr.Zero)
				id_ctor_Landroid_app_Activity_Ljava_lang_String_Lcom_applifier_impact_android_IApplifierImpactListener_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Ljava/lang/String;Lcom/applifier/impact/android/IApplifierImpactListener;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_Lcom_applifier_impact_android_IApplifierImpactListener_, new JValue (p0), new JValue (native_p1), new JValue (p2)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_Lcom_applifier_impact_android_IApplifierImpactListener_, new JValue (p0), new JValue (native_p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Cached ID for the two-argument Java constructor, which takes no listener. The same
		/// handle check, subclass branch and string cleanup apply. Listeners can still be attached
		/// later through the events, which call SetImpactListener.
		/// </summary>
		static IntPtr id_ctor_Landroid_app_Activity_Ljava_lang_String_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/constructor[@name='ApplifierImpact' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='java.lang.String']]"
		[Register (".ctor", "(Landroid/app/Activity;Ljava/lang/String;)V", "")]
		public unsafe ApplifierImpact (global::Android.App.Activity p0, string p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p1 = JNIEnv.NewString (p1);
			if (GetType () != typeof (ApplifierImpact)) {
				SetHandle (JNIEnv.StartCreateInstance (GetType (), "(Landroid/app/Activity;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Landroid/app/Activity;Ljava/lang/String;)V", new JValue (p0), new JValue (native_p1));
				JNIEnv.DeleteLocalRef (native_p1);
				return;
			}

			if (id_ctor_Landroid_app_Activity_Ljava_lang_String_ == IntPtr.Zero)
				id_ctor_Landroid_app_Activity_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/app/Activity;Ljava/lang/String;)V");
			SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_, new JValue (p0), new JValue (native_p1)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Landroid_app_Activity_Ljava_lang_String_, new JValue (p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Connector delegate for getCurrentRewardItemKey. It is created lazily and kept in a
		/// static field, so the wrapper stays reachable for as long as Java may call through it.
		/// </summary>
		static Delegate cb_getCurrentRewardItemKey;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on CurrentRewardItemKey. The
		/// runtime asks for it when a managed subclass overrides the property and its Java peer
		/// needs a native method. CreateDelegate wraps n_GetCurrentRewardItemKey so that managed
		/// exceptions are handled by the runtime instead of unwinding through JNI.
		/// </summary>
		static Delegate GetGetCurrentRewardItemKeyHandler ()
		{
			if (cb_getCurrentRewardItemKey == null)
				cb_getCurrentRewardItemKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentRewardItemKey);
			return cb_getCurrentRewardItemKey;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed object for the Java "this" without taking
		/// ownership of that reference, reads the C# property (possibly overridden), and returns
		/// the value as a new Java string for the calling frame.
		/// </summary>
		static IntPtr n_GetCurrentRewardItemKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CurrentRewardItemKey);
		}
#pragma warning restore 0169

		static IntPtr id_getCurrentRewardItemKey;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='getCurrentRewardItemKey' and count(parameter)=0]"
		public virtual unsafe string CurrentRewardItemKey {
			// "()Ljava/lang/String;" means no parameters and a java.lang.String result. Both this
			// signature and the method name in the lookup below must match the Java declaration
			// exactly.
			[Register ("getCurrentRewardItemKey", "()Ljava/lang/String;", "GetGetCurrentRewardItemKeyHandler")]
			get {
				if (id_getCurrentRewardItemKey == IntPtr.Zero)
					id_getCurrentRewardItemKey = JNIEnv.GetMethodID (class_ref, "getCurrentRewardItemKey", "()Ljava/lang/String;");

				// Example: a subclass overrides CurrentRewardItemKey and reads
				// base.CurrentRewardItemKey. GetType() then differs from ThresholdType, so the
				// base read runs the Java class's own body nonvirtually. A virtual call would
				// reach the subclass's Java peer, call n_GetCurrentRewardItemKey and re-enter the
				// override without end. This branch resolves its method ID on each call instead of
				// using the static cache.
				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCurrentRewardItemKey), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentRewardItemKey", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getDefaultRewardItemKey;
#pragma warning disable 0169
		static Delegate GetGetDefaultRewardItemKeyHandler ()
		{
			if (cb_getDefaultRewardItemKey == null)
				cb_getDefaultRewardItemKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDefaultRewardItemKey);
			return cb_getDefaultRewardItemKey;
		}

		/// <summary>
		/// Java-to-C# path for the default key. It is the same lookup as for the current key, but
		/// reads DefaultRewardItemKey and returns a fresh Java string to the caller.
		/// </summary>
		static IntPtr n_GetDefaultRewardItemKey (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.DefaultRewardItemKey);
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter asks Java on every access, and nothing is cached on the C# side, so two reads
		/// can differ if the Java object's state changes between them.
		/// </summary>
		static IntPtr id_getDefaultRewardItemKey;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='getDefaultRewardItemKey' and count(parameter)=0]"
		public virtual unsafe string DefaultRewardItemKey {
			[Register ("getDefaultRewardItemKey", "()Ljava/lang/String;", "GetGetDefaultRewardItemKeyHandler")]
			get {
				if (id_getDefaultRewardItemKey == IntPtr.Zero)
					id_getDefaultRewardItemKey = JNIEnv.GetMethodID (class_ref, "getDefaultRewardItemKey", "()Ljava/lang/String;");

				if (GetType () == ThresholdType)
					return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDefaultRewardItemKey), JniHandleOwnership.TransferLocalRef);
				else
					return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDefaultRewardItemKey", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_hasMultipleRewardItems;
#pragma warning disable 0169
		static Delegate GetHasMultipleRewardItemsHandler ()
		{
			if (cb_hasMultipleRewardItems == null)
				cb_hasMultipleRewardItems = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasMultipleRewardItems);
			return cb_hasMultipleRewardItems;
		}

		/// <summary>
		/// Booleans cross JNI as primitives, so unlike the string callbacks nothing is allocated or
		/// released on the way back to Java.
		/// </summary>
		static bool n_HasMultipleRewardItems (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasMultipleRewardItems;
		}
#pragma warning restore 0169

		static IntPtr id_hasMultipleRewardItems;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='hasMultipleRewardItems' and count(parameter)=0]"
		public virtual unsafe bool HasMultipleRewardItems {
			// "()Z" is a method with no arguments that returns a Java boolean, which
			// CallBooleanMethod yields directly as a C# bool.
			[Register ("hasMultipleRewardItems", "()Z", "GetHasMultipleRewardItemsHandler")]
			get {
				if (id_hasMultipleRewardItems == IntPtr.Zero)
					id_hasMultipleRewardItems = JNIEnv.GetMethodID (class_ref, "hasMultipleRewardItems", "()Z");

				if (GetType () == ThresholdType)
					return JNIEnv.CallBooleanMethod  (Handle, id_hasMultipleRewardItems);
				else
					return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasMultipleRewardItems", "()Z"));
			}
		}

		/// <summary>
		/// Static members have no override to protect, so they call the Java class through
		/// class_ref and GetStaticMethodID without any GetType() check. They can be used before any
		/// instance exists.
		/// </summary>
		static IntPtr id_isSupported;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='isSupported' and count(parameter)=0]"
		public static unsafe bool IsSupported {
			[Register ("isSupported", "()Z", "GetIsSupportedHandler")]
			get {
				if (id_isSupported == IntPtr.Zero)
					id_isSupported = JNIEnv.GetStaticMethodID (class_ref, "isSupported", "()Z");
				return JNIEnv.CallStaticBooleanMethod (class_ref, id_isSupported);
			}
		}

		static Delegate cb_getRewardItemKeys;
#pragma warning disable 0169
		static Delegate GetGetRewardItemKeysHandler ()
		{
			if (cb_getRewardItemKeys == null)
				cb_getRewardItemKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRewardItemKeys);
			return cb_getRewardItemKeys;
		}

		/// <summary>
		/// Converts the IList from the overriding property into a Java list reference, which the
		/// JNI return passes back to the Java caller.
		/// </summary>
		static IntPtr n_GetRewardItemKeys (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList.ToLocalJniHandle (__this.RewardItemKeys);
		}
#pragma warning restore 0169

		static IntPtr id_getRewardItemKeys;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='getRewardItemKeys' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.IList RewardItemKeys {
			// The Java method is declared to return java.util.ArrayList, so the signature names
			// that concrete type. A descriptor using java.util.List would not resolve.
			[Register ("getRewardItemKeys", "()Ljava/util/ArrayList;", "GetGetRewardItemKeysHandler")]
			get {
				if (id_getRewardItemKeys == IntPtr.Zero)
					id_getRewardItemKeys = JNIEnv.GetMethodID (class_ref, "getRewardItemKeys", "()Ljava/util/ArrayList;");

				// JavaList.FromJniHandle exposes the returned Java list as an IList and, through
				// TransferLocalRef, takes over its local reference.
				if (GetType () == ThresholdType)
					return global::Android.Runtime.JavaList.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getRewardItemKeys), JniHandleOwnership.TransferLocalRef);
				else
					return global::Android.Runtime.JavaList.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardItemKeys", "()Ljava/util/ArrayList;")), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Static string read straight from the Java class with no instance. The local reference
		/// produced by the static call is released by GetString through TransferLocalRef.
		/// </summary>
		static IntPtr id_getSDKVersion;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='getSDKVersion' and count(parameter)=0]"
		public static unsafe string SDKVersion {
			[Register ("getSDKVersion", "()Ljava/lang/String;", "GetGetSDKVersionHandler")]
			get {
				if (id_getSDKVersion == IntPtr.Zero)
					id_getSDKVersion = JNIEnv.GetStaticMethodID (class_ref, "getSDKVersion", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getSDKVersion), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_canShowCampaigns;
#pragma warning disable 0169
		static Delegate GetCanShowCampaignsHandler ()
		{
			if (cb_canShowCampaigns == null)
				cb_canShowCampaigns = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanShowCampaigns);
			return cb_canShowCampaigns;
		}

		/// <summary>
		/// Returns the result of the overriding C# method to Java. The managed object is found from
		/// the Java "this", which stays owned by the Java caller.
		/// </summary>
		static bool n_CanShowCampaigns (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CanShowCampaigns ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Each call asks the Java object again and returns whatever canShowCampaigns reports at
		/// that moment. No result is kept on the C# side.
		/// </summary>
		static IntPtr id_canShowCampaigns;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='canShowCampaigns' and count(parameter)=0]"
		[Register ("canShowCampaigns", "()Z", "GetCanShowCampaignsHandler")]
		public virtual unsafe bool CanShowCampaigns ()
		{
			if (id_canShowCampaigns == IntPtr.Zero)
				id_canShowCampaigns = JNIEnv.GetMethodID (class_ref, "canShowCampaigns", "()Z");

			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_canShowCampaigns);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShowCampaigns", "()Z"));
		}

		static Delegate cb_canShowImpact;
#pragma warning disable 0169
		static Delegate GetCanShowImpactHandler ()
		{
			if (cb_canShowImpact == null)
				cb_canShowImpact = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanShowImpact);
			return cb_canShowImpact;
		}

		static bool n_CanShowImpact (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CanShowImpact ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Uses the same cached-ID and subclass rule as CanShowCampaigns, but targets the separate
		/// Java method canShowImpact with its own ID and connector.
		/// </summary>
		static IntPtr id_canShowImpact;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='canShowImpact' and count(parameter)=0]"
		[Register ("canShowImpact", "()Z", "GetCanShowImpactHandler")]
		public virtual unsafe bool CanShowImpact ()
		{
			if (id_canShowImpact == IntPtr.Zero)
				id_canShowImpact = JNIEnv.GetMethodID (class_ref, "canShowImpact", "()Z");

			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_canShowImpact);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShowImpact", "()Z"));
		}

		static Delegate cb_changeActivity_Landroid_app_Activity_;
#pragma warning disable 0169
		static Delegate GetChangeActivity_Landroid_app_Activity_Handler ()
		{
			if (cb_changeActivity_Landroid_app_Activity_ == null)
				cb_changeActivity_Landroid_app_Activity_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ChangeActivity_Landroid_app_Activity_);
			return cb_changeActivity_Landroid_app_Activity_;
		}

		/// <summary>
		/// Both the Java "this" and the activity argument are looked up with DoNotTransfer, because
		/// those references belong to the calling Java frame and are freed when the native method
		/// returns.
		/// </summary>
		static void n_ChangeActivity_Landroid_app_Activity_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.App.Activity p0 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ChangeActivity (p0);
		}
#pragma warning restore 0169

		static IntPtr id_changeActivity_Landroid_app_Activity_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='changeActivity' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("changeActivity", "(Landroid/app/Activity;)V", "GetChangeActivity_Landroid_app_Activity_Handler")]
		public virtual unsafe void ChangeActivity (global::Android.App.Activity p0)
		{
			// The activity is passed as its existing Java handle through JValue. No local
			// reference is created here, so there is nothing to delete, unlike the methods that
			// take strings.
			if (id_changeActivity_Landroid_app_Activity_ == IntPtr.Zero)
				id_changeActivity_Landroid_app_Activity_ = JNIEnv.GetMethodID (class_ref, "changeActivity", "(Landroid/app/Activity;)V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_changeActivity_Landroid_app_Activity_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "changeActivity", "(Landroid/app/Activity;)V"), new JValue (p0));
		}

		static Delegate cb_getRewardItemDetailsWithKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetRewardItemDetailsWithKey_Ljava_lang_String_Handler ()
		{
			if (cb_getRewardItemDetailsWithKey_Ljava_lang_String_ == null)
				cb_getRewardItemDetailsWithKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetRewardItemDetailsWithKey_Ljava_lang_String_);
			return cb_getRewardItemDetailsWithKey_Ljava_lang_String_;
		}

		/// <summary>
		/// The key arrives as a java.lang.String and is converted without taking ownership. The
		/// IDictionary returned by the override is then turned into a Java map reference for the
		/// return value.
		/// </summary>
		static IntPtr n_GetRewardItemDetailsWithKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (__this.GetRewardItemDetailsWithKey (p0));
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_getRewardItemDetailsWithKey_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='getRewardItemDetailsWithKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getRewardItemDetailsWithKey", "(Ljava/lang/String;)Ljava/util/Map;", "GetGetRewardItemDetailsWithKey_Ljava_lang_String_Handler")]
		public virtual unsafe global::System.Collections.IDictionary GetRewardItemDetailsWithKey (string p0)
		{
			if (id_getRewardItemDetailsWithKey_Ljava_lang_String_ == IntPtr.Zero)
				id_getRewardItemDetailsWithKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getRewardItemDetailsWithKey", "(Ljava/lang/String;)Ljava/util/Map;");
			// The key becomes a Java string before the dispatch choice so both branches share it.
			// It is deleted only after the call returns, once Java no longer needs the argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::System.Collections.IDictionary __ret;
			// JavaDictionary.FromJniHandle exposes the returned java.util.Map as an IDictionary
			// and, through TransferLocalRef, takes over the map's local reference.
			if (GetType () == ThresholdType)
				__ret = global::Android.Runtime.JavaDictionary.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getRewardItemDetailsWithKey_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Android.Runtime.JavaDictionary.FromJniHandle (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardItemDetailsWithKey", "(Ljava/lang/String;)Ljava/util/Map;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_hideImpact;
#pragma warning disable 0169
		static Delegate GetHideImpactHandler ()
		{
			if (cb_hideImpact == null)
				cb_hideImpact = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HideImpact);
			return cb_hideImpact;
		}

		/// <summary>
		/// Hands the override's boolean back to Java as the result of the native hideImpact call.
		/// </summary>
		static bool n_HideImpact (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HideImpact ();
		}
#pragma warning restore 0169

		static IntPtr id_hideImpact;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='hideImpact' and count(parameter)=0]"
		[Register ("hideImpact", "()Z", "GetHideImpactHandler")]
		public virtual unsafe bool HideImpact ()
		{
			if (id_hideImpact == IntPtr.Zero)
				id_hideImpact = JNIEnv.GetMethodID (class_ref, "hideImpact", "()Z");

			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_hideImpact);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hideImpact", "()Z"));
		}

		static Delegate cb_onFetchCompleted;
#pragma warning disable 0169
		static Delegate GetOnFetchCompletedHandler ()
		{
			if (cb_onFetchCompleted == null)
				cb_onFetchCompleted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFetchCompleted);
			return cb_onFetchCompleted;
		}

		static void n_OnFetchCompleted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnFetchCompleted ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calling this from C# runs the Java onFetchCompleted on the wrapped object. A subclass
		/// override is reached from Java through n_OnFetchCompleted.
		/// </summary>
		static IntPtr id_onFetchCompleted;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='onFetchCompleted' and count(parameter)=0]"
		[Register ("onFetchCompleted", "()V", "GetOnFetchCompletedHandler")]
		public virtual unsafe void OnFetchCompleted ()
		{
			if (id_onFetchCompleted == IntPtr.Zero)
				id_onFetchCompleted = JNIEnv.GetMethodID (class_ref, "onFetchCompleted", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onFetchCompleted);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFetchCompleted", "()V"));
		}

		static Delegate cb_onFetchFailed;
#pragma warning disable 0169
		static Delegate GetOnFetchFailedHandler ()
		{
			if (cb_onFetchFailed == null)
				cb_onFetchFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFetchFailed);
			return cb_onFetchFailed;
		}

		static void n_OnFetchFailed (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnFetchFailed ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Void call with no arguments for onFetchFailed. There are no references to create or
		/// release, so only the dispatch rule applies.
		/// </summary>
		static IntPtr id_onFetchFailed;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='onFetchFailed' and count(parameter)=0]"
		[Register ("onFetchFailed", "()V", "GetOnFetchFailedHandler")]
		public virtual unsafe void OnFetchFailed ()
		{
			if (id_onFetchFailed == IntPtr.Zero)
				id_onFetchFailed = JNIEnv.GetMethodID (class_ref, "onFetchFailed", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onFetchFailed);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFetchFailed", "()V"));
		}

		static Delegate cb_onHide;
#pragma warning disable 0169
		static Delegate GetOnHideHandler ()
		{
			if (cb_onHide == null)
				cb_onHide = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnHide);
			return cb_onHide;
		}

		static void n_OnHide (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnHide ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java onHide. A managed subclass that overrides it and calls the base
		/// still reaches the Java body, through the nonvirtual branch.
		/// </summary>
		static IntPtr id_onHide;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='onHide' and count(parameter)=0]"
		[Register ("onHide", "()V", "GetOnHideHandler")]
		public virtual unsafe void OnHide ()
		{
			if (id_onHide == IntPtr.Zero)
				id_onHide = JNIEnv.GetMethodID (class_ref, "onHide", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onHide);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onHide", "()V"));
		}

		static Delegate cb_onShow;
#pragma warning disable 0169
		static Delegate GetOnShowHandler ()
		{
			if (cb_onShow == null)
				cb_onShow = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnShow);
			return cb_onShow;
		}

		static void n_OnShow (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnShow ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java onShow under the same dispatch rule as onHide.
		/// </summary>
		static IntPtr id_onShow;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='onShow' and count(parameter)=0]"
		[Register ("onShow", "()V", "GetOnShowHandler")]
		public virtual unsafe void OnShow ()
		{
			if (id_onShow == IntPtr.Zero)
				id_onShow = JNIEnv.GetMethodID (class_ref, "onShow", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onShow);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onShow", "()V"));
		}

		static Delegate cb_onVideoCompleted_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetOnVideoCompleted_Ljava_lang_String_ZHandler ()
		{
			if (cb_onVideoCompleted_Ljava_lang_String_Z == null)
				cb_onVideoCompleted_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnVideoCompleted_Ljava_lang_String_Z);
			return cb_onVideoCompleted_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Java passes in a string and a primitive boolean. Only the string needs converting, and
		/// the boolean arrives unchanged in p1.
		/// </summary>
		static void n_OnVideoCompleted_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoCompleted (p0, p1);
		}
#pragma warning restore 0169

		static IntPtr id_onVideoCompleted_Ljava_lang_String_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='onVideoCompleted' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
		[Register ("onVideoCompleted", "(Ljava/lang/String;Z)V", "GetOnVideoCompleted_Ljava_lang_String_ZHandler")]
		public virtual unsafe void OnVideoCompleted (string p0, bool p1)
		{
			if (id_onVideoCompleted_Ljava_lang_String_Z == IntPtr.Zero)
				id_onVideoCompleted_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "onVideoCompleted", "(Ljava/lang/String;Z)V");
			// The Java string exists for exactly the length of the call: it is created before the
			// dispatch branch and deleted after it. JValue(p1) carries the boolean by value.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onVideoCompleted_Ljava_lang_String_Z, new JValue (native_p0), new JValue (p1));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onVideoCompleted", "(Ljava/lang/String;Z)V"), new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_onVideoStarted;
#pragma warning disable 0169
		static Delegate GetOnVideoStartedHandler ()
		{
			if (cb_onVideoStarted == null)
				cb_onVideoStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnVideoStarted);
			return cb_onVideoStarted;
		}

		static void n_OnVideoStarted (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnVideoStarted ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java onVideoStarted. It takes no arguments and allocates nothing.
		/// </summary>
		static IntPtr id_onVideoStarted;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='onVideoStarted' and count(parameter)=0]"
		[Register ("onVideoStarted", "()V", "GetOnVideoStartedHandler")]
		public virtual unsafe void OnVideoStarted ()
		{
			if (id_onVideoStarted == IntPtr.Zero)
				id_onVideoStarted = JNIEnv.GetMethodID (class_ref, "onVideoStarted", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_onVideoStarted);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onVideoStarted", "()V"));
		}

		/// <summary>
		/// Static switch applied to the Java class as a whole, callable without an instance. The
		/// boolean crosses as a JNI primitive.
		/// </summary>
		static IntPtr id_setDebugMode_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setDebugMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDebugMode", "(Z)V", "")]
		public static unsafe void SetDebugMode (bool p0)
		{
			if (id_setDebugMode_Z == IntPtr.Zero)
				id_setDebugMode_Z = JNIEnv.GetStaticMethodID (class_ref, "setDebugMode", "(Z)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_setDebugMode_Z, new JValue (p0));
		}

		static Delegate cb_setDefaultRewardItemAsRewardItem;
#pragma warning disable 0169
		static Delegate GetSetDefaultRewardItemAsRewardItemHandler ()
		{
			if (cb_setDefaultRewardItemAsRewardItem == null)
				cb_setDefaultRewardItemAsRewardItem = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetDefaultRewardItemAsRewardItem);
			return cb_setDefaultRewardItemAsRewardItem;
		}

		static void n_SetDefaultRewardItemAsRewardItem (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDefaultRewardItemAsRewardItem ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Void instance call with no arguments. Its connector lets a subclass override it, while
		/// base calls still reach the Java body.
		/// </summary>
		static IntPtr id_setDefaultRewardItemAsRewardItem;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setDefaultRewardItemAsRewardItem' and count(parameter)=0]"
		[Register ("setDefaultRewardItemAsRewardItem", "()V", "GetSetDefaultRewardItemAsRewardItemHandler")]
		public virtual unsafe void SetDefaultRewardItemAsRewardItem ()
		{
			if (id_setDefaultRewardItemAsRewardItem == IntPtr.Zero)
				id_setDefaultRewardItemAsRewardItem = JNIEnv.GetMethodID (class_ref, "setDefaultRewardItemAsRewardItem", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setDefaultRewardItemAsRewardItem);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDefaultRewardItemAsRewardItem", "()V"));
		}

		static Delegate cb_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_;
#pragma warning disable 0169
		static Delegate GetSetImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_Handler ()
		{
			if (cb_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_ == null)
				cb_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_);
			return cb_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_;
		}

		static void n_SetImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener argument is looked up as a C# interface wrapper without taking
			// ownership, then passed to the override.
			global::Com.Applifier.Impact.Android.IApplifierImpactListener p0 = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.IApplifierImpactListener> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetImpactListener (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The events below call this same Java setter with their shared implementor, and with null
		/// when their last handler is removed. A direct call and event subscriptions therefore both
		/// write through setImpactListener.
		/// </summary>
		static IntPtr id_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setImpactListener' and count(parameter)=1 and parameter[1][@type='com.applifier.impact.android.IApplifierImpactListener']]"
		[Register ("setImpactListener", "(Lcom/applifier/impact/android/IApplifierImpactListener;)V", "GetSetImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_Handler")]
		public virtual unsafe void SetImpactListener (global::Com.Applifier.Impact.Android.IApplifierImpactListener p0)
		{
			if (id_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_ == IntPtr.Zero)
				id_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_ = JNIEnv.GetMethodID (class_ref, "setImpactListener", "(Lcom/applifier/impact/android/IApplifierImpactListener;)V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_setImpactListener_Lcom_applifier_impact_android_IApplifierImpactListener_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setImpactListener", "(Lcom/applifier/impact/android/IApplifierImpactListener;)V"), new JValue (p0));
		}

		static Delegate cb_setRewardItemKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetRewardItemKey_Ljava_lang_String_Handler ()
		{
			if (cb_setRewardItemKey_Ljava_lang_String_ == null)
				cb_setRewardItemKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SetRewardItemKey_Ljava_lang_String_);
			return cb_setRewardItemKey_Ljava_lang_String_;
		}

		/// <summary>
		/// The boolean from the override goes back to Java unchanged as the result of the native
		/// setRewardItemKey.
		/// </summary>
		static bool n_SetRewardItemKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetRewardItemKey (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_setRewardItemKey_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setRewardItemKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setRewardItemKey", "(Ljava/lang/String;)Z", "GetSetRewardItemKey_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetRewardItemKey (string p0)
		{
			if (id_setRewardItemKey_Ljava_lang_String_ == IntPtr.Zero)
				id_setRewardItemKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setRewardItemKey", "(Ljava/lang/String;)Z");
			// The key becomes a Java string for the call and is released after either branch. The
			// Java method's boolean result is returned as is.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_setRewardItemKey_Ljava_lang_String_, new JValue (native_p0));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRewardItemKey", "(Ljava/lang/String;)Z"), new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Static call taking one string. The Java string is created, passed to the class-level
		/// method, then deleted, with no instance or dispatch check.
		/// </summary>
		static IntPtr id_setTestDeveloperId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setTestDeveloperId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setTestDeveloperId", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetTestDeveloperId (string p0)
		{
			if (id_setTestDeveloperId_Ljava_lang_String_ == IntPtr.Zero)
				id_setTestDeveloperId_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setTestDeveloperId", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setTestDeveloperId_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Static boolean switch on the Java class, resolved once through GetStaticMethodID like
		/// the other static members.
		/// </summary>
		static IntPtr id_setTestMode_Z;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setTestMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setTestMode", "(Z)V", "")]
		public static unsafe void SetTestMode (bool p0)
		{
			if (id_setTestMode_Z == IntPtr.Zero)
				id_setTestMode_Z = JNIEnv.GetStaticMethodID (class_ref, "setTestMode", "(Z)V");
			JNIEnv.CallStaticVoidMethod (class_ref, id_setTestMode_Z, new JValue (p0));
		}

		/// <summary>
		/// Same static string pattern as SetTestDeveloperId, against setTestOptionsId.
		/// </summary>
		static IntPtr id_setTestOptionsId_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setTestOptionsId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setTestOptionsId", "(Ljava/lang/String;)V", "")]
		public static unsafe void SetTestOptionsId (string p0)
		{
			if (id_setTestOptionsId_Ljava_lang_String_ == IntPtr.Zero)
				id_setTestOptionsId_Ljava_lang_String_ = JNIEnv.GetStaticMethodID (class_ref, "setTestOptionsId", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallStaticVoidMethod (class_ref, id_setTestOptionsId_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_setZone_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetZone_Ljava_lang_String_Handler ()
		{
			if (cb_setZone_Ljava_lang_String_ == null)
				cb_setZone_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SetZone_Ljava_lang_String_);
			return cb_setZone_Ljava_lang_String_;
		}

		static bool n_SetZone_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetZone (p0);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// The one-string overload. Its signature "(Ljava/lang/String;)Z" is what tells it apart
		/// from the two-string setZone, so each overload keeps its own cached ID and connector.
		/// </summary>
		static IntPtr id_setZone_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setZone' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setZone", "(Ljava/lang/String;)Z", "GetSetZone_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetZone (string p0)
		{
			if (id_setZone_Ljava_lang_String_ == IntPtr.Zero)
				id_setZone_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setZone", "(Ljava/lang/String;)Z");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_setZone_Ljava_lang_String_, new JValue (native_p0));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZone", "(Ljava/lang/String;)Z"), new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Separate connector for the two-argument setZone. Sharing one with the single-argument
		/// overload would bind the wrong native signature.
		/// </summary>
		static Delegate cb_setZone_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetZone_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_setZone_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_setZone_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_SetZone_Ljava_lang_String_Ljava_lang_String_);
			return cb_setZone_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java strings are converted without taking ownership, and the override receives them
		/// in the order Java passed them.
		/// </summary>
		static bool n_SetZone_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SetZone (p0, p1);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_setZone_Ljava_lang_String_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='setZone' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("setZone", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetSetZone_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe bool SetZone (string p0, string p1)
		{
			if (id_setZone_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
				id_setZone_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setZone", "(Ljava/lang/String;Ljava/lang/String;)Z");
			// One Java string is made per argument, and both are deleted after the call returns,
			// whichever branch ran.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_setZone_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setZone", "(Ljava/lang/String;Ljava/lang/String;)Z"), new JValue (native_p0), new JValue (native_p1));
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			return __ret;
		}

		static Delegate cb_showImpact;
#pragma warning disable 0169
		static Delegate GetShowImpactHandler ()
		{
			if (cb_showImpact == null)
				cb_showImpact = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_ShowImpact);
			return cb_showImpact;
		}

		static bool n_ShowImpact (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ShowImpact ();
		}
#pragma warning restore 0169

		static IntPtr id_showImpact;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='showImpact' and count(parameter)=0]"
		[Register ("showImpact", "()Z", "GetShowImpactHandler")]
		public virtual unsafe bool ShowImpact ()
		{
			// Calls the Java showImpact with no options and returns its boolean.
			if (id_showImpact == IntPtr.Zero)
				id_showImpact = JNIEnv.GetMethodID (class_ref, "showImpact", "()Z");

			if (GetType () == ThresholdType)
				return JNIEnv.CallBooleanMethod  (Handle, id_showImpact);
			else
				return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showImpact", "()Z"));
		}

		static Delegate cb_showImpact_Ljava_util_Map_;
#pragma warning disable 0169
		static Delegate GetShowImpact_Ljava_util_Map_Handler ()
		{
			if (cb_showImpact_Ljava_util_Map_ == null)
				cb_showImpact_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_ShowImpact_Ljava_util_Map_);
			return cb_showImpact_Ljava_util_Map_;
		}

		static bool n_ShowImpact_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java map belongs to the caller, so JavaDictionary.FromJniHandle wraps it with
			// DoNotTransfer and the override sees it as an IDictionary.
			global::System.Collections.IDictionary p0 = global::Android.Runtime.JavaDictionary.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.ShowImpact (p0);
			return __ret;
		}
#pragma warning restore 0169

		static IntPtr id_showImpact_Ljava_util_Map_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='showImpact' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
		[Register ("showImpact", "(Ljava/util/Map;)Z", "GetShowImpact_Ljava_util_Map_Handler")]
		public virtual unsafe bool ShowImpact (global::System.Collections.IDictionary p0)
		{
			if (id_showImpact_Ljava_util_Map_ == IntPtr.Zero)
				id_showImpact_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "showImpact", "(Ljava/util/Map;)Z");
			// JavaDictionary.ToLocalJniHandle produces a local reference to a Java map for the
			// IDictionary. The call receives it, and it is deleted right after the dispatch.
			IntPtr native_p0 = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (p0);
			bool __ret;
			if (GetType () == ThresholdType)
				__ret = JNIEnv.CallBooleanMethod  (Handle, id_showImpact_Ljava_util_Map_, new JValue (native_p0));
			else
				__ret = JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "showImpact", "(Ljava/util/Map;)Z"), new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		static Delegate cb_stopAll;
#pragma warning disable 0169
		static Delegate GetStopAllHandler ()
		{
			if (cb_stopAll == null)
				cb_stopAll = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopAll);
			return cb_stopAll;
		}

		static void n_StopAll (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Applifier.Impact.Android.ApplifierImpact __this = global::Java.Lang.Object.GetObject<global::Com.Applifier.Impact.Android.ApplifierImpact> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopAll ();
		}
#pragma warning restore 0169

		static IntPtr id_stopAll;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.applifier.impact.android']/class[@name='ApplifierImpact']/method[@name='stopAll' and count(parameter)=0]"
		[Register ("stopAll", "()V", "GetStopAllHandler")]
		public virtual unsafe void StopAll ()
		{
			// Void call with no arguments that runs the Java stopAll under the usual dispatch
			// rule.
			if (id_stopAll == IntPtr.Zero)
				id_stopAll = JNIEnv.GetMethodID (class_ref, "stopAll", "()V");

			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_stopAll);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "stopAll", "()V"));
		}

		/// <summary>
		/// Weak reference to the single listener implementor shared by all six events below. If the
		/// implementor has been collected, the next subscription creates and registers a fresh one.
		/// </summary>
		WeakReference weak_implementor_SetImpactListener;

		/// <summary>
		/// Factory that EventHelper calls only when no live implementor is held. Each new
		/// implementor is constructed with this object.
		/// </summary>
		IApplifierImpactListenerImplementor __CreateIApplifierImpactListenerImplementor ()
		{
			return new IApplifierImpactListenerImplementor (this);
		}

		public event EventHandler CampaignsAvailable
		{
			add
			{
				// EventHelper either reuses the live implementor or creates one through the
				// factory and registers it with SetImpactListener, then the lambda attaches value.
				// Example: subscribing to CampaignsAvailable and then ImpactOpen registers one
				// listener with Java, not two.
				global::Java.Interop.EventHelper.AddEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						__CreateIApplifierImpactListenerImplementor,
						SetImpactListener,
						(__h) => __h.OnCampaignsAvailableHandler += value);
			}
			remove
			{
				// Detaches value from the implementor. When __IsEmpty reports that no handler of
				// any event remains, EventHelper runs the lambda that passes null to
				// SetImpactListener. Example: after subscribing to ImpactClose and VideoStarted,
				// removing ImpactClose keeps the listener, and then removing VideoStarted clears
				// it.
				global::Java.Interop.EventHelper.RemoveEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						global::Com.Applifier.Impact.Android.IApplifierImpactListenerImplementor.__IsEmpty,
						(__v) => SetImpactListener (null),
						(__h) => __h.OnCampaignsAvailableHandler -= value);
			}
		}

		/// <summary>
		/// Uses the same shared-implementor scheme as CampaignsAvailable, attaching to the
		/// fetch-failed handler list.
		/// </summary>
		public event EventHandler CampaignsFetchFailed
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						__CreateIApplifierImpactListenerImplementor,
						SetImpactListener,
						(__h) => __h.OnCampaignsFetchFailedHandler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						global::Com.Applifier.Impact.Android.IApplifierImpactListenerImplementor.__IsEmpty,
						(__v) => SetImpactListener (null),
						(__h) => __h.OnCampaignsFetchFailedHandler -= value);
			}
		}

		/// <summary>
		/// Adds and removes on the implementor's close handler list. Removing the last handler of
		/// any event clears the Java listener.
		/// </summary>
		public event EventHandler ImpactClose
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						__CreateIApplifierImpactListenerImplementor,
						SetImpactListener,
						(__h) => __h.OnImpactCloseHandler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						global::Com.Applifier.Impact.Android.IApplifierImpactListenerImplementor.__IsEmpty,
						(__v) => SetImpactListener (null),
						(__h) => __h.OnImpactCloseHandler -= value);
			}
		}

		/// <summary>
		/// Adds and removes on the implementor's open handler list through the same shared
		/// listener.
		/// </summary>
		public event EventHandler ImpactOpen
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						__CreateIApplifierImpactListenerImplementor,
						SetImpactListener,
						(__h) => __h.OnImpactOpenHandler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						global::Com.Applifier.Impact.Android.IApplifierImpactListenerImplementor.__IsEmpty,
						(__v) => SetImpactListener (null),
						(__h) => __h.OnImpactOpenHandler -= value);
			}
		}

		/// <summary>
		/// Unlike the other five events, handlers take VideoCompletedEventArgs rather than plain
		/// EventArgs. Subscription and removal follow the shared-implementor scheme.
		/// </summary>
		public event EventHandler<VideoCompletedEventArgs> VideoCompleted
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						__CreateIApplifierImpactListenerImplementor,
						SetImpactListener,
						(__h) => __h.OnVideoCompletedHandler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						global::Com.Applifier.Impact.Android.IApplifierImpactListenerImplementor.__IsEmpty,
						(__v) => SetImpactListener (null),
						(__h) => __h.OnVideoCompletedHandler -= value);
			}
		}

		/// <summary>
		/// The last event on the shared implementor. Its removal also checks __IsEmpty across all
		/// handler lists before the listener is cleared.
		/// </summary>
		public event EventHandler VideoStarted
		{
			add
			{
				global::Java.Interop.EventHelper.AddEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						__CreateIApplifierImpactListenerImplementor,
						SetImpactListener,
						(__h) => __h.OnVideoStartedHandler += value);
			}
			remove
			{
				global::Java.Interop.EventHelper.RemoveEventHandler<IApplifierImpactListener, IApplifierImpactListenerImplementor>(
						ref weak_implementor_SetImpactListener,
						global::Com.Applifier.Impact.Android.IApplifierImpactListenerImplementor.__IsEmpty,
						(__v) => SetImpactListener (null),
						(__h) => __h.OnVideoStartedHandler -= value);
			}
		}
	}
}
