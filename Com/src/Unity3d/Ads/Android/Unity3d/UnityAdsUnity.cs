/*
 * Lets C# code call the methods of the Java class
 * com/unity3d/ads/android/unity3d/UnityAdsUnityWrapper through JNI, and lets Java call back into
 * C# overrides of those methods. Each Java method is covered by three parts. A cached method ID is
 * used by the public managed member to call into Java. A lazily built delegate is what the runtime
 * registers as the native implementation. A static n_ entry point finds the managed peer and
 * forwards to the virtual member. Every call shares the class reference cached in
 * java_class_handle. Each public member picks virtual or nonvirtual JNI dispatch by comparing its
 * runtime type with ThresholdType. Strings cross the boundary as JNI local references that are
 * created just before a call and released right after it.
 */
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content.Res;
using Android.Runtime;
using Android.Widget;
using Android.Util;
using Android.OS;
using Android.Content;
using Android.Views;

using Com.Unity3d.Ads.Android.Unity3d;

namespace Com.Unity3d.Ads.Android.Unity3d {

  // Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']"
  [global::Android.Runtime.Register ("com/unity3d/ads/android/unity3d/UnityAdsUnityWrapper", DoNotGenerateAcw=true)]
  public class UnityAdsUnityWrapper : global::Java.Lang.Object, IUnityAdsListener {

    /// <summary>
    /// Class reference that FindClass stores through its ref argument; while this is still zero,
    /// the next read of class_ref performs the lookup, and later reads reuse the stored value.
    /// </summary>
    internal static IntPtr java_class_handle;
    /// <summary>
    /// Every method ID lookup, the parameterless constructor and each nonvirtual call resolve
    /// against this class, so all members depend on this one cached lookup succeeding.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return JNIEnv.FindClass ("com/unity3d/ads/android/unity3d/UnityAdsUnityWrapper", ref java_class_handle);
      }
    }

    /// <summary>
    /// Names the Java class whose own implementations the nonvirtual calls below target; even for a
    /// managed subclass it stays this wrapper class rather than the subclass's Java peer.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    /// <summary>
    /// Compared with GetType() in every member: equality means the object is exactly this wrapper
    /// and a plain virtual JNI call is made, while any managed subclass is sent down the nonvirtual
    /// branch.
    /// </summary>
    protected override global::System.Type ThresholdType {
      get { return typeof (UnityAdsUnityWrapper); }
    }

    /// <summary>
    /// Used when a managed wrapper is needed for a Java object that already exists, for example the
    /// native__this handed to the n_ methods; transfer tells the base class whether this wrapper
    /// takes over that JNI reference or leaves it with the caller.
    /// </summary>
    protected UnityAdsUnityWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

    /// <summary>
    /// Method ID of the Java no-argument constructor, looked up only on the exact-type path of the
    /// constructor below and reused by every later instance.
    /// </summary>
    static IntPtr id_ctor;
    // Metadata.xml XPath constructor reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/constructor[@name='UnityAdsUnityWrapper' and count(parameter)=0]"
    [Register (".ctor", "()V", "")]
    public unsafe UnityAdsUnityWrapper ()
      : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // A Java object is already attached, so creating another one here would give this managed
      // object a second Java instance.
      if (Handle != IntPtr.Zero)
        return;

      // A managed subclass must be backed by its own Java type, found from GetType(), so that Java
      // calls on the new object reach the subclass's overrides; the class_ref path below would
      // create a plain base instance that knows nothing of them.
      if (GetType () != typeof (UnityAdsUnityWrapper)) {
        SetHandle (
            JNIEnv.StartCreateInstance (GetType (), "()V"),
            JniHandleOwnership.TransferLocalRef);
        // StartCreateInstance only allocates the Java object; this call runs its "()V" constructor
        // on the handle that SetHandle has just taken over.
        JNIEnv.FinishCreateInstance (Handle, "()V");
        return;
      }

      // Only the exact-type path needs the cached constructor ID, so it is looked up lazily here
      // and kept for every later construction.
      if (id_ctor == IntPtr.Zero)
        id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
      // TransferLocalRef gives SetHandle ownership of the local reference that StartCreateInstance
      // returns, so the wrapper holds its own reference and the temporary one is not leaked.
      SetHandle (
          JNIEnv.StartCreateInstance (class_ref, id_ctor),
          JniHandleOwnership.TransferLocalRef);
      JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
    }

    /// <summary>
    /// Delegate that the runtime binds to the Java method getCurrentRewardItemKey. It is built once
    /// and held in this static field, which keeps it reachable for as long as native code may call
    /// it.
    /// </summary>
    private static Delegate cb_getCurrentRewardItemKey;
#pragma warning disable 0169
    /// <summary>
    /// Reached only through the name given as the third argument of the Register attribute on
    /// CurrentRewardItemKey, so renaming this method or the attribute string breaks the binding.
    /// The delegate's signature (env, this) -&gt; object reference must match the n_ method.
    /// </summary>
    private static Delegate GetGetCurrentRewardItemKeyHandler ()
    {
      if (cb_getCurrentRewardItemKey == null)
        cb_getCurrentRewardItemKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurrentRewardItemKey);
      return cb_getCurrentRewardItemKey;
    }

    /// <summary>
    /// Entry point when Java invokes getCurrentRewardItemKey on an object whose Java peer forwards
    /// to managed code. DoNotTransfer leaves the reference to native__this with the Java caller.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static IntPtr n_GetCurrentRewardItemKey (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // The property runs virtually, so a subclass override supplies the value. The new Java
      // string is returned as the call's result instead of being deleted here, because the Java
      // caller receives it.
      return JNIEnv.NewString (__this.CurrentRewardItemKey);
    }
#pragma warning restore 0169

    /// <summary>
    /// JNI method ID of getCurrentRewardItemKey on class_ref; zero until the getter first runs,
    /// then reused by every instance on the exact-type path.
    /// </summary>
    static IntPtr id_getCurrentRewardItemKey;
    
    /// <summary>
    /// Reads the Java method's string result and copies it into a managed string. Example: on a
    /// plain UnityAdsUnityWrapper, GetType() equals ThresholdType and the cached ID is called
    /// virtually; on a subclass, the ID is looked up again on ThresholdClass at each call and
    /// invoked nonvirtually.
    /// </summary>
    public virtual unsafe string CurrentRewardItemKey {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='getCurrentRewardItemKey' and count(parameter)=0]"
      [Register ("getCurrentRewardItemKey", "()Ljava/lang/String;", "GetGetCurrentRewardItemKeyHandler")]
      get {
        if (id_getCurrentRewardItemKey == IntPtr.Zero)
          id_getCurrentRewardItemKey = JNIEnv.GetMethodID (class_ref, "getCurrentRewardItemKey", "()Ljava/lang/String;");
        // A subclass's Java peer overrides getCurrentRewardItemKey to call the managed override.
        // If that override calls base.CurrentRewardItemKey and the base then dispatched virtually,
        // Java would send the call straight back to the override and recurse without end. The
        // nonvirtual call reaches this class's own Java implementation instead. TransferLocalRef
        // lets GetString free the returned local reference after copying it.
        if (GetType () == ThresholdType)
          return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCurrentRewardItemKey), JniHandleOwnership.TransferLocalRef);
        else
          return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCurrentRewardItemKey", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
      }
    }

    /// <summary>
    /// Delegate bound to the Java method getDefaultRewardItemKey, created on first request and kept
    /// alive in this static field.
    /// </summary>
    static Delegate cb_getDefaultRewardItemKey;
#pragma warning disable 0169
    /// <summary>
    /// Located by name through the Register attribute on DefaultRewardItemKey rather than called
    /// directly anywhere in this class.
    /// </summary>
    static Delegate GetGetDefaultRewardItemKeyHandler ()
    {
      if (cb_getDefaultRewardItemKey == null)
        cb_getDefaultRewardItemKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetDefaultRewardItemKey);
      return cb_getDefaultRewardItemKey;
    }

    /// <summary>
    /// Java-to-managed entry for getDefaultRewardItemKey. It wraps native__this without taking
    /// ownership, then reads DefaultRewardItemKey virtually so that a subclass override answers.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static IntPtr n_GetDefaultRewardItemKey (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // Hands Java a freshly created string reference as the return value; Java becomes
      // responsible for it.
      return JNIEnv.NewString (__this.DefaultRewardItemKey);
    }
#pragma warning restore 0169

    /// <summary>
    /// Cached method ID for getDefaultRewardItemKey; stays zero until the first read of
    /// DefaultRewardItemKey.
    /// </summary>
    static IntPtr id_getDefaultRewardItemKey;
    
    /// <summary>
    /// Gets the string result of getDefaultRewardItemKey, using virtual dispatch for the exact type
    /// and nonvirtual dispatch for subclasses, as described for CurrentRewardItemKey.
    /// </summary>
    public virtual unsafe string DefaultRewardItemKey {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='getDefaultRewardItemKey' and count(parameter)=0]"
      [Register ("getDefaultRewardItemKey", "()Ljava/lang/String;", "GetGetDefaultRewardItemKeyHandler")]
      get {
        if (id_getDefaultRewardItemKey == IntPtr.Zero)
          id_getDefaultRewardItemKey = JNIEnv.GetMethodID (class_ref, "getDefaultRewardItemKey", "()Ljava/lang/String;");
        // The nonvirtual branch repeats GetMethodID on every call because only the exact-type ID
        // is cached in the static field.
        if (GetType () == ThresholdType)
          return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getDefaultRewardItemKey), JniHandleOwnership.TransferLocalRef);
        else
          return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getDefaultRewardItemKey", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
      }
    }

    /// <summary>
    /// Delegate for hasMultipleRewardItems; its Func&lt;IntPtr, IntPtr, bool&gt; shape is the JNI
    /// environment, the Java this and a boolean result.
    /// </summary>
    static Delegate cb_hasMultipleRewardItems;
#pragma warning disable 0169
    /// <summary>
    /// Named in the Register attribute of HasMultipleRewardItems; the runtime asks for it when
    /// binding the Java method.
    /// </summary>
    static Delegate GetHasMultipleRewardItemsHandler ()
    {
      if (cb_hasMultipleRewardItems == null)
        cb_hasMultipleRewardItems = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasMultipleRewardItems);
      return cb_hasMultipleRewardItems;
    }

    /// <summary>
    /// The result is a primitive, so this entry point returns the managed property's value
    /// directly, with no Java reference to create or release.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool n_HasMultipleRewardItems (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return __this.HasMultipleRewardItems;
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for hasMultipleRewardItems with signature "()Z"; filled on the first read of the
    /// property.
    /// </summary>
    static IntPtr id_hasMultipleRewardItems;
    
    /// <summary>
    /// Reads the boolean from Java. Because the result is a primitive, neither branch needs
    /// GetString or any reference cleanup.
    /// </summary>
    public virtual unsafe bool HasMultipleRewardItems {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='hasMultipleRewardItems' and count(parameter)=0]"
      [Register ("hasMultipleRewardItems", "()Z", "GetHasMultipleRewardItemsHandler")]
      get {
        if (id_hasMultipleRewardItems == IntPtr.Zero)
          id_hasMultipleRewardItems = JNIEnv.GetMethodID (class_ref, "hasMultipleRewardItems", "()Z");
        // An exact-type instance calls the cached ID virtually. A subclass goes through
        // ThresholdClass so that a base call from its override does not loop back into managed
        // code.
        if (GetType () == ThresholdType)
          return JNIEnv.CallBooleanMethod  (Handle, id_hasMultipleRewardItems);
        else
          return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hasMultipleRewardItems", "()Z"));
      }
    }

    /// <summary>
    /// Delegate for isSupported, built once on request and then held so native code can keep
    /// calling it.
    /// </summary>
    static Delegate cb_isSupported;
#pragma warning disable 0169
    /// <summary>
    /// Looked up by the name given in IsSupported's Register attribute.
    /// </summary>
    static Delegate GetIsSupportedHandler ()
    {
      if (cb_isSupported == null)
        cb_isSupported = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSupported);
      return cb_isSupported;
    }

    /// <summary>
    /// Called from Java for isSupported on a managed subclass's peer; it returns whatever the
    /// managed IsSupported property yields.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool n_IsSupported (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return __this.IsSupported;
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for isSupported, resolved once against class_ref.
    /// </summary>
    static IntPtr id_isSupported;
    
    /// <summary>
    /// Boolean query forwarded to the Java isSupported method, using the same virtual-or-nonvirtual
    /// choice as every other member here.
    /// </summary>
    public virtual unsafe bool IsSupported {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='isSupported' and count(parameter)=0]"
      [Register ("isSupported", "()Z", "GetIsSupportedHandler")]
      get {
        if (id_isSupported == IntPtr.Zero)
          id_isSupported = JNIEnv.GetMethodID (class_ref, "isSupported", "()Z");
        if (GetType () == ThresholdType)
          return JNIEnv.CallBooleanMethod  (Handle, id_isSupported);
        else
          return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "isSupported", "()Z"));
      }
    }

    /// <summary>
    /// Delegate for getRewardItemDetailsKeys, cached here after the first request.
    /// </summary>
    static Delegate cb_getRewardItemDetailsKeys;
#pragma warning disable 0169
    /// <summary>
    /// Its name must match the third Register argument on RewardItemDetailsKeys.
    /// </summary>
    static Delegate GetGetRewardItemDetailsKeysHandler ()
    {
      if (cb_getRewardItemDetailsKeys == null)
        cb_getRewardItemDetailsKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRewardItemDetailsKeys);
      return cb_getRewardItemDetailsKeys;
    }

    /// <summary>
    /// Forwards Java's getRewardItemDetailsKeys to the managed property and returns the result as a
    /// new Java string.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static IntPtr n_GetRewardItemDetailsKeys (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return JNIEnv.NewString (__this.RewardItemDetailsKeys);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for getRewardItemDetailsKeys; zero until first used.
    /// </summary>
    static IntPtr id_getRewardItemDetailsKeys;
    
    /// <summary>
    /// Returns the Java method's string as a managed string; the result is copied out by GetString
    /// before its local reference is released.
    /// </summary>
    public virtual unsafe string RewardItemDetailsKeys {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='getRewardItemDetailsKeys' and count(parameter)=0]"
      [Register ("getRewardItemDetailsKeys", "()Ljava/lang/String;", "GetGetRewardItemDetailsKeysHandler")]
      get {
        if (id_getRewardItemDetailsKeys == IntPtr.Zero)
          id_getRewardItemDetailsKeys = JNIEnv.GetMethodID (class_ref, "getRewardItemDetailsKeys", "()Ljava/lang/String;");
        if (GetType () == ThresholdType)
          return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRewardItemDetailsKeys), JniHandleOwnership.TransferLocalRef);
        else
          return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardItemDetailsKeys", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
      }
    }

    /// <summary>
    /// Delegate for getRewardItemKeys, cached after first creation.
    /// </summary>
    static Delegate cb_getRewardItemKeys;
#pragma warning disable 0169
    /// <summary>
    /// Found through the Register attribute on RewardItemKeys, not called from code in this class.
    /// </summary>
    static Delegate GetGetRewardItemKeysHandler ()
    {
      if (cb_getRewardItemKeys == null)
        cb_getRewardItemKeys = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRewardItemKeys);
      return cb_getRewardItemKeys;
    }

    /// <summary>
    /// Java-to-managed entry for getRewardItemKeys; the managed property's string goes back to Java
    /// as a new reference.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static IntPtr n_GetRewardItemKeys (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return JNIEnv.NewString (__this.RewardItemKeys);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for getRewardItemKeys on class_ref, looked up lazily.
    /// </summary>
    static IntPtr id_getRewardItemKeys;
    
    /// <summary>
    /// Calls getRewardItemKeys and copies the returned Java string; on the nonvirtual path the ID
    /// is looked up on ThresholdClass each time.
    /// </summary>
    public virtual unsafe string RewardItemKeys {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='getRewardItemKeys' and count(parameter)=0]"
      [Register ("getRewardItemKeys", "()Ljava/lang/String;", "GetGetRewardItemKeysHandler")]
      get {
        if (id_getRewardItemKeys == IntPtr.Zero)
          id_getRewardItemKeys = JNIEnv.GetMethodID (class_ref, "getRewardItemKeys", "()Ljava/lang/String;");
        if (GetType () == ThresholdType)
          return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRewardItemKeys), JniHandleOwnership.TransferLocalRef);
        else
          return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardItemKeys", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
      }
    }

    /// <summary>
    /// Delegate for getSDKVersion, created once and held in this static field.
    /// </summary>
    static Delegate cb_getSDKVersion;
#pragma warning disable 0169
    /// <summary>
    /// Name referenced by the Register attribute on SDKVersion.
    /// </summary>
    static Delegate GetGetSDKVersionHandler ()
    {
      if (cb_getSDKVersion == null)
        cb_getSDKVersion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSDKVersion);
      return cb_getSDKVersion;
    }

    /// <summary>
    /// Returns the managed SDKVersion value to Java as a newly created string.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static IntPtr n_GetSDKVersion (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return JNIEnv.NewString (__this.SDKVersion);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for getSDKVersion; stays zero until the property is first read.
    /// </summary>
    static IntPtr id_getSDKVersion;
    
    /// <summary>
    /// Fetches getSDKVersion's string from Java; TransferLocalRef lets GetString release the
    /// returned reference after copying it.
    /// </summary>
    public virtual unsafe string SDKVersion {
      // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='getSDKVersion' and count(parameter)=0]"
      [Register ("getSDKVersion", "()Ljava/lang/String;", "GetGetSDKVersionHandler")]
      get {
        if (id_getSDKVersion == IntPtr.Zero)
          id_getSDKVersion = JNIEnv.GetMethodID (class_ref, "getSDKVersion", "()Ljava/lang/String;");
        if (GetType () == ThresholdType)
          return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getSDKVersion), JniHandleOwnership.TransferLocalRef);
        else
          return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSDKVersion", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
      }
    }

    /// <summary>
    /// Delegate for canShow with a boolean result, cached here.
    /// </summary>
    static Delegate cb_canShow;
#pragma warning disable 0169
    /// <summary>
    /// Looked up by the name in CanShow's Register attribute.
    /// </summary>
    static Delegate GetCanShowHandler ()
    {
      if (cb_canShow == null)
        cb_canShow = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanShow);
      return cb_canShow;
    }

    /// <summary>
    /// Forwards Java's canShow to the managed CanShow, so a subclass override decides the answer.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool n_CanShow (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return __this.CanShow ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for canShow, resolved on the first call to CanShow.
    /// </summary>
    static IntPtr id_canShow;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='canShow' and count(parameter)=0]"
    [Register ("canShow", "()Z", "GetCanShowHandler")]
    public virtual unsafe bool CanShow ()
    {
      if (id_canShow == IntPtr.Zero)
        id_canShow = JNIEnv.GetMethodID (class_ref, "canShow", "()Z");
      if (GetType () == ThresholdType)
        return JNIEnv.CallBooleanMethod  (Handle, id_canShow);
      else
        return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShow", "()Z"));
    }

    /// <summary>
    /// Delegate for canShowAds, built once on request.
    /// </summary>
    static Delegate cb_canShowAds;
#pragma warning disable 0169
    /// <summary>
    /// Named in the Register attribute on CanShowAds.
    /// </summary>
    static Delegate GetCanShowAdsHandler ()
    {
      if (cb_canShowAds == null)
        cb_canShowAds = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CanShowAds);
      return cb_canShowAds;
    }

    /// <summary>
    /// Entry from Java for canShowAds; returns the managed CanShowAds result unchanged.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool n_CanShowAds (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      return __this.CanShowAds ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for canShowAds, cached after the first lookup.
    /// </summary>
    static IntPtr id_canShowAds;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='canShowAds' and count(parameter)=0]"
    [Register ("canShowAds", "()Z", "GetCanShowAdsHandler")]
    public virtual unsafe bool CanShowAds ()
    {
      if (id_canShowAds == IntPtr.Zero)
        id_canShowAds = JNIEnv.GetMethodID (class_ref, "canShowAds", "()Z");
      if (GetType () == ThresholdType)
        return JNIEnv.CallBooleanMethod  (Handle, id_canShowAds);
      else
        return JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "canShowAds", "()Z"));
    }

    /// <summary>
    /// Delegate for enableUnityDeveloperInternalTestMode; an Action because the Java method returns
    /// void.
    /// </summary>
    static Delegate cb_enableUnityDeveloperInternalTestMode;
#pragma warning disable 0169
    static Delegate GetEnableUnityDeveloperInternalTestModeHandler ()
    {
      if (cb_enableUnityDeveloperInternalTestMode == null)
        cb_enableUnityDeveloperInternalTestMode = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnableUnityDeveloperInternalTestMode);
      return cb_enableUnityDeveloperInternalTestMode;
    }

    /// <summary>
    /// Java-to-managed entry that just invokes the managed method; there is no result to convert.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_EnableUnityDeveloperInternalTestMode (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.EnableUnityDeveloperInternalTestMode ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for enableUnityDeveloperInternalTestMode, looked up lazily.
    /// </summary>
    static IntPtr id_enableUnityDeveloperInternalTestMode;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='enableUnityDeveloperInternalTestMode' and count(parameter)=0]"
    [Register ("enableUnityDeveloperInternalTestMode", "()V", "GetEnableUnityDeveloperInternalTestModeHandler")]
    public virtual unsafe void EnableUnityDeveloperInternalTestMode ()
    {
      if (id_enableUnityDeveloperInternalTestMode == IntPtr.Zero)
        id_enableUnityDeveloperInternalTestMode = JNIEnv.GetMethodID (class_ref, "enableUnityDeveloperInternalTestMode", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_enableUnityDeveloperInternalTestMode);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enableUnityDeveloperInternalTestMode", "()V"));
    }

    /// <summary>
    /// Delegate for getRewardItemDetailsWithKey, which takes one string and returns a string.
    /// </summary>
    static Delegate cb_getRewardItemDetailsWithKey_Ljava_lang_String_;
#pragma warning disable 0169
    /// <summary>
    /// Named by the Register attribute on GetRewardItemDetailsWithKey.
    /// </summary>
    static Delegate GetGetRewardItemDetailsWithKey_Ljava_lang_String_Handler ()
    {
      if (cb_getRewardItemDetailsWithKey_Ljava_lang_String_ == null)
        cb_getRewardItemDetailsWithKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetRewardItemDetailsWithKey_Ljava_lang_String_);
      return cb_getRewardItemDetailsWithKey_Ljava_lang_String_;
    }

    /// <summary>
    /// Converts Java's string argument to a managed string without taking over its reference, calls
    /// the managed method, and returns its result as a new Java string.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static IntPtr n_GetRewardItemDetailsWithKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      // DoNotTransfer because the argument reference belongs to the JNI call frame and is not this
      // method's to free.
      string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      IntPtr __ret = JNIEnv.NewString (__this.GetRewardItemDetailsWithKey (p0));
      return __ret;
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for the one-string overload of getRewardItemDetailsWithKey; the signature picks
    /// that exact overload.
    /// </summary>
    static IntPtr id_getRewardItemDetailsWithKey_Ljava_lang_String_;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='getRewardItemDetailsWithKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    [Register ("getRewardItemDetailsWithKey", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetRewardItemDetailsWithKey_Ljava_lang_String_Handler")]
    public virtual unsafe string GetRewardItemDetailsWithKey (string p0)
    {
      if (id_getRewardItemDetailsWithKey_Ljava_lang_String_ == IntPtr.Zero)
        id_getRewardItemDetailsWithKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getRewardItemDetailsWithKey", "(Ljava/lang/String;)Ljava/lang/String;");
      // Created before the dispatch branch so that both branches pass the same reference.
      IntPtr native_p0 = JNIEnv.NewString (p0);
      string __ret;
      if (GetType () == ThresholdType)
        __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getRewardItemDetailsWithKey_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
      else
        __ret = JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getRewardItemDetailsWithKey", "(Ljava/lang/String;)Ljava/lang/String;"), new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
      // Deleted only after Java has returned and the result has been copied out. Leaving it would
      // let local references pile up when this runs often inside one JNI frame.
      JNIEnv.DeleteLocalRef (native_p0);
      return __ret;
    }

    /// <summary>
    /// Delegate for hide, a void method with no arguments.
    /// </summary>
    static Delegate cb_hide;
#pragma warning disable 0169
    /// <summary>
    /// Found through the name in Hide's Register attribute.
    /// </summary>
    static Delegate GetHideHandler ()
    {
      if (cb_hide == null)
        cb_hide = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Hide);
      return cb_hide;
    }

    /// <summary>
    /// Called from Java for hide and forwarded to the managed Hide, which a subclass may override.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_Hide (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.Hide ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for hide, filled on the first call.
    /// </summary>
    static IntPtr id_hide;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='hide' and count(parameter)=0]"
    [Register ("hide", "()V", "GetHideHandler")]
    public virtual unsafe void Hide ()
    {
      if (id_hide == IntPtr.Zero)
        id_hide = JNIEnv.GetMethodID (class_ref, "hide", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_hide);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "hide", "()V"));
    }

    /// <summary>
    /// Delegate for the five-argument init; its Action parameters follow the Java signature:
    /// string, Activity, boolean, int, string.
    /// </summary>
    static Delegate cb_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_;
#pragma warning disable 0169
    /// <summary>
    /// Referenced by the Register attribute on Init; its delegate type must stay in step with
    /// n_Init's parameter list.
    /// </summary>
    static Delegate GetInit_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_Handler ()
    {
      if (cb_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_ == null)
        cb_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool, int, IntPtr>) n_Init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_);
      return cb_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_;
    }

    /// <summary>
    /// Java-to-managed entry for init. The two string references and the Activity reference arrive
    /// as handles, while the boolean and int arrive as values.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_Init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2, int p3, IntPtr native_p4)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      // Wraps or finds the managed Activity for the Java object without taking ownership of the
      // caller's reference.
      global::Android.App.Activity p1 = global::Java.Lang.Object.GetObject<global::Android.App.Activity> (native_p1, JniHandleOwnership.DoNotTransfer);
      string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
      __this.Init (p0, p1, p2, p3, p4);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for init with the exact five-parameter signature, so no other overload is matched.
    /// </summary>
    static IntPtr id_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='init' and count(parameter)=5 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.app.Activity'] and parameter[3][@type='boolean'] and parameter[4][@type='int'] and parameter[5][@type='java.lang.String']]"
    [Register ("init", "(Ljava/lang/String;Landroid/app/Activity;ZILjava/lang/String;)V", "GetInit_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_Handler")]
    public virtual unsafe void Init (string p0, global::Android.App.Activity p1, bool p2, int p3, string p4)
    {
      if (id_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_ == IntPtr.Zero)
        id_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "init", "(Ljava/lang/String;Landroid/app/Activity;ZILjava/lang/String;)V");
      // Both strings are converted before the dispatch branch and stay valid until the deletes
      // after the call.
      IntPtr native_p0 = JNIEnv.NewString (p0);
      IntPtr native_p4 = JNIEnv.NewString (p4);
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_init_Ljava_lang_String_Landroid_app_Activity_ZILjava_lang_String_, new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4));
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "init", "(Ljava/lang/String;Landroid/app/Activity;ZILjava/lang/String;)V"), new JValue (native_p0), new JValue (p1), new JValue (p2), new JValue (p3), new JValue (native_p4));
      // Releases the two temporary string references. The Activity's reference is not deleted
      // because this method never created it.
      JNIEnv.DeleteLocalRef (native_p0);
      JNIEnv.DeleteLocalRef (native_p4);
    }

    /// <summary>
    /// Delegate for onFetchCompleted, built once and kept reachable.
    /// </summary>
    static Delegate cb_onFetchCompleted;
#pragma warning disable 0169
    /// <summary>
    /// Named in the Register attribute on OnFetchCompleted.
    /// </summary>
    static Delegate GetOnFetchCompletedHandler ()
    {
      if (cb_onFetchCompleted == null)
        cb_onFetchCompleted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFetchCompleted);
      return cb_onFetchCompleted;
    }

    /// <summary>
    /// Lets Java's onFetchCompleted reach the managed OnFetchCompleted, so a subclass override
    /// receives it.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_OnFetchCompleted (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.OnFetchCompleted ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for onFetchCompleted, cached after first use.
    /// </summary>
    static IntPtr id_onFetchCompleted;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='onFetchCompleted' and count(parameter)=0]"
    [Register ("onFetchCompleted", "()V", "GetOnFetchCompletedHandler")]
    public virtual unsafe void OnFetchCompleted ()
    {
      if (id_onFetchCompleted == IntPtr.Zero)
        id_onFetchCompleted = JNIEnv.GetMethodID (class_ref, "onFetchCompleted", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_onFetchCompleted);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFetchCompleted", "()V"));
    }

    /// <summary>
    /// Delegate for onFetchFailed, cached after first request.
    /// </summary>
    static Delegate cb_onFetchFailed;
#pragma warning disable 0169
    /// <summary>
    /// Referenced by name from OnFetchFailed's Register attribute.
    /// </summary>
    static Delegate GetOnFetchFailedHandler ()
    {
      if (cb_onFetchFailed == null)
        cb_onFetchFailed = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFetchFailed);
      return cb_onFetchFailed;
    }

    /// <summary>
    /// Routes Java's onFetchFailed to the managed virtual method.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_OnFetchFailed (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.OnFetchFailed ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for onFetchFailed on class_ref.
    /// </summary>
    static IntPtr id_onFetchFailed;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='onFetchFailed' and count(parameter)=0]"
    [Register ("onFetchFailed", "()V", "GetOnFetchFailedHandler")]
    public virtual unsafe void OnFetchFailed ()
    {
      if (id_onFetchFailed == IntPtr.Zero)
        id_onFetchFailed = JNIEnv.GetMethodID (class_ref, "onFetchFailed", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_onFetchFailed);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onFetchFailed", "()V"));
    }

    /// <summary>
    /// Delegate for onHide, held in a static field once created.
    /// </summary>
    static Delegate cb_onHide;
#pragma warning disable 0169
    /// <summary>
    /// Found through the Register attribute on OnHide.
    /// </summary>
    static Delegate GetOnHideHandler ()
    {
      if (cb_onHide == null)
        cb_onHide = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnHide);
      return cb_onHide;
    }

    /// <summary>
    /// Forwards Java's onHide to the managed OnHide.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_OnHide (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.OnHide ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for onHide, resolved lazily.
    /// </summary>
    static IntPtr id_onHide;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='onHide' and count(parameter)=0]"
    [Register ("onHide", "()V", "GetOnHideHandler")]
    public virtual unsafe void OnHide ()
    {
      if (id_onHide == IntPtr.Zero)
        id_onHide = JNIEnv.GetMethodID (class_ref, "onHide", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_onHide);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onHide", "()V"));
    }

    /// <summary>
    /// Delegate for onShow, created on first request.
    /// </summary>
    static Delegate cb_onShow;
#pragma warning disable 0169
    /// <summary>
    /// Named by OnShow's Register attribute.
    /// </summary>
    static Delegate GetOnShowHandler ()
    {
      if (cb_onShow == null)
        cb_onShow = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnShow);
      return cb_onShow;
    }

    /// <summary>
    /// Entry from Java for onShow; it calls the managed OnShow.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_OnShow (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.OnShow ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for onShow, cached after the first call.
    /// </summary>
    static IntPtr id_onShow;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='onShow' and count(parameter)=0]"
    [Register ("onShow", "()V", "GetOnShowHandler")]
    public virtual unsafe void OnShow ()
    {
      if (id_onShow == IntPtr.Zero)
        id_onShow = JNIEnv.GetMethodID (class_ref, "onShow", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_onShow);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onShow", "()V"));
    }

    /// <summary>
    /// Delegate for onVideoCompleted, which takes a string and a boolean.
    /// </summary>
    static Delegate cb_onVideoCompleted_Ljava_lang_String_Z;
#pragma warning disable 0169
    /// <summary>
    /// Referenced through the Register attribute on OnVideoCompleted; the delegate's IntPtr and
    /// bool parameters mirror the Java signature.
    /// </summary>
    static Delegate GetOnVideoCompleted_Ljava_lang_String_ZHandler ()
    {
      if (cb_onVideoCompleted_Ljava_lang_String_Z == null)
        cb_onVideoCompleted_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_OnVideoCompleted_Ljava_lang_String_Z);
      return cb_onVideoCompleted_Ljava_lang_String_Z;
    }

    /// <summary>
    /// Converts the Java string argument without taking ownership, then passes it with the boolean
    /// to the managed OnVideoCompleted.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_OnVideoCompleted_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      __this.OnVideoCompleted (p0, p1);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for onVideoCompleted with signature "(Ljava/lang/String;Z)V".
    /// </summary>
    static IntPtr id_onVideoCompleted_Ljava_lang_String_Z;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='onVideoCompleted' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='boolean']]"
    [Register ("onVideoCompleted", "(Ljava/lang/String;Z)V", "GetOnVideoCompleted_Ljava_lang_String_ZHandler")]
    public virtual unsafe void OnVideoCompleted (string p0, bool p1)
    {
      if (id_onVideoCompleted_Ljava_lang_String_Z == IntPtr.Zero)
        id_onVideoCompleted_Ljava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "onVideoCompleted", "(Ljava/lang/String;Z)V");
      IntPtr native_p0 = JNIEnv.NewString (p0);
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_onVideoCompleted_Ljava_lang_String_Z, new JValue (native_p0), new JValue (p1));
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onVideoCompleted", "(Ljava/lang/String;Z)V"), new JValue (native_p0), new JValue (p1));
      // Only the string needs releasing; the boolean was passed by value.
      JNIEnv.DeleteLocalRef (native_p0);
    }

    /// <summary>
    /// Delegate for onVideoStarted, cached once built.
    /// </summary>
    static Delegate cb_onVideoStarted;
#pragma warning disable 0169
    /// <summary>
    /// Named in OnVideoStarted's Register attribute.
    /// </summary>
    static Delegate GetOnVideoStartedHandler ()
    {
      if (cb_onVideoStarted == null)
        cb_onVideoStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnVideoStarted);
      return cb_onVideoStarted;
    }

    /// <summary>
    /// Routes Java's onVideoStarted to the managed virtual method.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_OnVideoStarted (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.OnVideoStarted ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for onVideoStarted, looked up on first use.
    /// </summary>
    static IntPtr id_onVideoStarted;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='onVideoStarted' and count(parameter)=0]"
    [Register ("onVideoStarted", "()V", "GetOnVideoStartedHandler")]
    public virtual unsafe void OnVideoStarted ()
    {
      if (id_onVideoStarted == IntPtr.Zero)
        id_onVideoStarted = JNIEnv.GetMethodID (class_ref, "onVideoStarted", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_onVideoStarted);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "onVideoStarted", "()V"));
    }

    /// <summary>
    /// Delegate for sendMessageToUnity3D, which takes two strings and returns nothing.
    /// </summary>
    static Delegate cb_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
    /// <summary>
    /// Found by the name given in the Register attribute on SendMessageToUnity3D.
    /// </summary>
    static Delegate GetSendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_Handler ()
    {
      if (cb_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_ == null)
        cb_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_SendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_);
      return cb_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_;
    }

    /// <summary>
    /// Converts both Java string arguments without taking over their references, then calls the
    /// managed SendMessageToUnity3D.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_SendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      __this.SendMessageToUnity3D (p0, p1);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for the two-string sendMessageToUnity3D overload.
    /// </summary>
    static IntPtr id_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='sendMessageToUnity3D' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
    [Register ("sendMessageToUnity3D", "(Ljava/lang/String;Ljava/lang/String;)V", "GetSendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_Handler")]
    public virtual unsafe void SendMessageToUnity3D (string p0, string p1)
    {
      if (id_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
        id_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "sendMessageToUnity3D", "(Ljava/lang/String;Ljava/lang/String;)V");
      // Both references are created before the dispatch branch so either path can use them.
      IntPtr native_p0 = JNIEnv.NewString (p0);
      IntPtr native_p1 = JNIEnv.NewString (p1);
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_sendMessageToUnity3D_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1));
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "sendMessageToUnity3D", "(Ljava/lang/String;Ljava/lang/String;)V"), new JValue (native_p0), new JValue (native_p1));
      // Both are released only once Java has returned, whichever dispatch path was taken.
      JNIEnv.DeleteLocalRef (native_p0);
      JNIEnv.DeleteLocalRef (native_p1);
    }

    /// <summary>
    /// Delegate for setDefaultRewardItemAsRewardItem, cached here.
    /// </summary>
    static Delegate cb_setDefaultRewardItemAsRewardItem;
#pragma warning disable 0169
    /// <summary>
    /// Referenced by name from the Register attribute on SetDefaultRewardItemAsRewardItem.
    /// </summary>
    static Delegate GetSetDefaultRewardItemAsRewardItemHandler ()
    {
      if (cb_setDefaultRewardItemAsRewardItem == null)
        cb_setDefaultRewardItemAsRewardItem = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetDefaultRewardItemAsRewardItem);
      return cb_setDefaultRewardItemAsRewardItem;
    }

    /// <summary>
    /// Forwards Java's setDefaultRewardItemAsRewardItem to the managed method.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_SetDefaultRewardItemAsRewardItem (IntPtr jnienv, IntPtr native__this)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.SetDefaultRewardItemAsRewardItem ();
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for setDefaultRewardItemAsRewardItem, looked up lazily.
    /// </summary>
    static IntPtr id_setDefaultRewardItemAsRewardItem;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='setDefaultRewardItemAsRewardItem' and count(parameter)=0]"
    [Register ("setDefaultRewardItemAsRewardItem", "()V", "GetSetDefaultRewardItemAsRewardItemHandler")]
    public virtual unsafe void SetDefaultRewardItemAsRewardItem ()
    {
      if (id_setDefaultRewardItemAsRewardItem == IntPtr.Zero)
        id_setDefaultRewardItemAsRewardItem = JNIEnv.GetMethodID (class_ref, "setDefaultRewardItemAsRewardItem", "()V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_setDefaultRewardItemAsRewardItem);
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setDefaultRewardItemAsRewardItem", "()V"));
    }

    /// <summary>
    /// Delegate for setLogLevel, which takes a single int.
    /// </summary>
    static Delegate cb_setLogLevel_I;
#pragma warning disable 0169
    /// <summary>
    /// Named in the Register attribute on SetLogLevel.
    /// </summary>
    static Delegate GetSetLogLevel_IHandler ()
    {
      if (cb_setLogLevel_I == null)
        cb_setLogLevel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetLogLevel_I);
      return cb_setLogLevel_I;
    }

    /// <summary>
    /// The int arrives as a plain value, so it is passed straight to the managed SetLogLevel
    /// without conversion.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static void n_SetLogLevel_I (IntPtr jnienv, IntPtr native__this, int p0)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      __this.SetLogLevel (p0);
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for setLogLevel with signature "(I)V".
    /// </summary>
    static IntPtr id_setLogLevel_I;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='setLogLevel' and count(parameter)=1 and parameter[1][@type='int']]"
    [Register ("setLogLevel", "(I)V", "GetSetLogLevel_IHandler")]
    public virtual unsafe void SetLogLevel (int p0)
    {
      if (id_setLogLevel_I == IntPtr.Zero)
        id_setLogLevel_I = JNIEnv.GetMethodID (class_ref, "setLogLevel", "(I)V");
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_setLogLevel_I, new JValue (p0));
      else
        JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLogLevel", "(I)V"), new JValue (p0));
    }

    /// <summary>
    /// Delegate for setRewardItemKey, which takes a string and returns a boolean.
    /// </summary>
    static Delegate cb_setRewardItemKey_Ljava_lang_String_;
#pragma warning disable 0169
    /// <summary>
    /// Found through the Register attribute on SetRewardItemKey.
    /// </summary>
    static Delegate GetSetRewardItemKey_Ljava_lang_String_Handler ()
    {
      if (cb_setRewardItemKey_Ljava_lang_String_ == null)
        cb_setRewardItemKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_SetRewardItemKey_Ljava_lang_String_);
      return cb_setRewardItemKey_Ljava_lang_String_;
    }

    /// <summary>
    /// Converts the Java string argument, calls the managed SetRewardItemKey, and returns its
    /// boolean to Java.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool n_SetRewardItemKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      bool __ret = __this.SetRewardItemKey (p0);
      return __ret;
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for setRewardItemKey with signature "(Ljava/lang/String;)Z".
    /// </summary>
    static IntPtr id_setRewardItemKey_Ljava_lang_String_;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='setRewardItemKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    [Register ("setRewardItemKey", "(Ljava/lang/String;)Z", "GetSetRewardItemKey_Ljava_lang_String_Handler")]
    public virtual unsafe bool SetRewardItemKey (string p0)
    {
      if (id_setRewardItemKey_Ljava_lang_String_ == IntPtr.Zero)
        id_setRewardItemKey_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setRewardItemKey", "(Ljava/lang/String;)Z");
      IntPtr native_p0 = JNIEnv.NewString (p0);
      // The result is held here so the argument reference can be deleted before returning.
      bool __ret;
      if (GetType () == ThresholdType)
        __ret = JNIEnv.CallBooleanMethod  (Handle, id_setRewardItemKey_Ljava_lang_String_, new JValue (native_p0));
      else
        __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setRewardItemKey", "(Ljava/lang/String;)Z"), new JValue (native_p0));
      // Runs after either branch, so the temporary string reference is released on both dispatch
      // paths.
      JNIEnv.DeleteLocalRef (native_p0);
      return __ret;
    }

    /// <summary>
    /// Delegate for show, which takes three strings and returns a boolean.
    /// </summary>
    static Delegate cb_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
    /// <summary>
    /// Named by the Register attribute on Show; the Func shape has the environment, this, three
    /// string handles and a bool result.
    /// </summary>
    static Delegate GetShow_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
    {
      if (cb_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
        cb_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_Show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
      return cb_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
    }

    /// <summary>
    /// Converts all three Java string arguments without taking their references, then returns the
    /// managed Show result to Java.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static bool n_Show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
    {
      global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Unity3d.UnityAdsUnityWrapper> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
      bool __ret = __this.Show (p0, p1, p2);
      return __ret;
    }
#pragma warning restore 0169

    /// <summary>
    /// Method ID for the three-string show overload, resolved once against class_ref.
    /// </summary>
    static IntPtr id_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
    
    // Metadata.xml XPath method reference: path="/api/package[@name='com.unity3d.ads.android.unity3d']/class[@name='UnityAdsUnityWrapper']/method[@name='show' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
    [Register ("show", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z", "GetShow_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
    public virtual unsafe bool Show (string p0, string p1, string p2)
    {
      if (id_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
        id_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "show", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z");
      // All three conversions happen before the dispatch branch, so both paths pass the same
      // references in the same order.
      IntPtr native_p0 = JNIEnv.NewString (p0);
      IntPtr native_p1 = JNIEnv.NewString (p1);
      IntPtr native_p2 = JNIEnv.NewString (p2);
      bool __ret;
      if (GetType () == ThresholdType)
        __ret = JNIEnv.CallBooleanMethod  (Handle, id_show_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
      else
        __ret = JNIEnv.CallNonvirtualBooleanMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "show", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Z"), new JValue (native_p0), new JValue (native_p1), new JValue (native_p2));
      // Released only after Java has returned; the boolean in __ret needs no cleanup and is
      // returned last.
      JNIEnv.DeleteLocalRef (native_p0);
      JNIEnv.DeleteLocalRef (native_p1);
      JNIEnv.DeleteLocalRef (native_p2);
      return __ret;
    }
  }
}
