/*
 * Exposes the static fields and static methods of one Java class to C# through JNI, so reading or
 * writing a property here reads or writes the Java class's static state directly. Each field and
 * method member looks up its JNI ID on first use and caches it in a static IntPtr, resolving the
 * class itself through class_ref. String values are converted to and from Java strings, and object
 * values are wrapped as managed peers. Each local reference a call creates is released before the
 * call returns. No call order is required, because every member resolves what it needs lazily.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Properties
{
    /// <summary>
    /// Maps this C# type to the named Java class. DoNotGenerateAcw = true tells the build not to
    /// emit a Java callable wrapper, because the Java class already exists.
    /// </summary>
    [Register ("com/unity3d/ads/android/properties/UnityAdsProperties", DoNotGenerateAcw = true)]
    public class UnityAdsProperties : Java.Lang.Object
    {

        /// <summary>
        /// A C# const is compiled into each caller. Reading it makes no JNI call, and it will not
        /// follow any change made on the Java side.
        /// </summary>
        [Register ("MAX_BUFFERING_WAIT_SECONDS")]
        public const int MaxBufferingWaitSeconds = 20;

        /// <summary>
        /// Also a compile-time constant. Its value is fixed in C# and is not read from Java.
        /// </summary>
        [Register ("MAX_NUMBER_OF_ANALYTICS_RETRIES")]
        public const int MaxNumberOfAnalyticsRetries = 5;

        /// <summary>
        /// Caches the JNI field ID for ANALYTICS_BASE_URL, shared by the getter and the setter.
        /// Zero means it has not been resolved yet. A field ID stays valid for its class, so one
        /// lookup serves every later access.
        /// </summary>
        static IntPtr ANALYTICS_BASE_URL_jfieldId;

        [Register ("ANALYTICS_BASE_URL")]
        public static string AnalyticsBaseUrl {
            get {
                // The lookup runs only on first access. "Ljava/lang/String;" is the JNI descriptor
                // for java.lang.String and must match the Java field's declared type, or the
                // lookup fails.
                if (ANALYTICS_BASE_URL_jfieldId == IntPtr.Zero)
                    ANALYTICS_BASE_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANALYTICS_BASE_URL", "Ljava/lang/String;");
                // Returns a JNI local reference to the Java string currently stored in the static
                // field.
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, ANALYTICS_BASE_URL_jfieldId);
                // GetString copies the Java string into a .NET string. TransferLocalRef hands it
                // the local reference to release, so no separate DeleteLocalRef is needed here.
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (ANALYTICS_BASE_URL_jfieldId == IntPtr.Zero)
                    ANALYTICS_BASE_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "ANALYTICS_BASE_URL", "Ljava/lang/String;");
                // NewString builds a Java string from the .NET value and returns a local reference
                // that this setter owns.
                IntPtr native_value = JNIEnv.NewString (value);
                // The static field now refers to the Java string itself, independent of the local
                // handle used to pass it.
                JNIEnv.SetStaticField (class_ref, ANALYTICS_BASE_URL_jfieldId, native_value);
                // Deleting the local reference drops only this handle, and the field keeps the
                // string. Without this step, repeated sets would pile up local references until
                // control returns to Java.
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for CAMPAIGN_DATA_URL. It follows the same lazy, zero-means-unresolved
        /// rule.
        /// </summary>
        static IntPtr CAMPAIGN_DATA_URL_jfieldId;

        /// <summary>
        /// String field accessor. The getter copies the Java string out, and the setter creates,
        /// stores and releases a Java string.
        /// </summary>
        [Register ("CAMPAIGN_DATA_URL")]
        public static string CampaignDataUrl {
            get {
                if (CAMPAIGN_DATA_URL_jfieldId == IntPtr.Zero)
                    CAMPAIGN_DATA_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_DATA_URL", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CAMPAIGN_DATA_URL_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (CAMPAIGN_DATA_URL_jfieldId == IntPtr.Zero)
                    CAMPAIGN_DATA_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_DATA_URL", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, CAMPAIGN_DATA_URL_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for CAMPAIGN_QUERY_STRING, resolved on first get or set.
        /// </summary>
        static IntPtr CAMPAIGN_QUERY_STRING_jfieldId;

        /// <summary>
        /// Reads and writes the Java static string field directly, so any change is seen by Java
        /// code at once.
        /// </summary>
        [Register ("CAMPAIGN_QUERY_STRING")]
        public static string CampaignQueryString {
            get {
                if (CAMPAIGN_QUERY_STRING_jfieldId == IntPtr.Zero)
                    CAMPAIGN_QUERY_STRING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_QUERY_STRING", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, CAMPAIGN_QUERY_STRING_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (CAMPAIGN_QUERY_STRING_jfieldId == IntPtr.Zero)
                    CAMPAIGN_QUERY_STRING_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_QUERY_STRING", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, CAMPAIGN_QUERY_STRING_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the int field CAMPAIGN_REFRESH_SECONDS.
        /// </summary>
        static IntPtr CAMPAIGN_REFRESH_SECONDS_jfieldId;

        [Register ("CAMPAIGN_REFRESH_SECONDS")]
        public static int CampaignRefreshSeconds {
            get {
                // "I" is the JNI descriptor for a primitive int. A different descriptor would fail
                // to resolve against this field.
                if (CAMPAIGN_REFRESH_SECONDS_jfieldId == IntPtr.Zero)
                    CAMPAIGN_REFRESH_SECONDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_REFRESH_SECONDS", "I");
                // A primitive is returned by value, so no reference is created and there is
                // nothing to release.
                return JNIEnv.GetStaticIntField (class_ref, CAMPAIGN_REFRESH_SECONDS_jfieldId);
            }
            set {
                if (CAMPAIGN_REFRESH_SECONDS_jfieldId == IntPtr.Zero)
                    CAMPAIGN_REFRESH_SECONDS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_REFRESH_SECONDS", "I");
                // The int overload of SetStaticField writes the value directly, with no local
                // reference to clean up.
                JNIEnv.SetStaticField (class_ref, CAMPAIGN_REFRESH_SECONDS_jfieldId, value);
            }
        }

        /// <summary>
        /// Field ID cache for the int field CAMPAIGN_REFRESH_VIEWS_COUNT.
        /// </summary>
        static IntPtr CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId;

        /// <summary>
        /// Same primitive int pattern as CampaignRefreshSeconds: a lazy ID lookup followed by a
        /// direct read or write.
        /// </summary>
        [Register ("CAMPAIGN_REFRESH_VIEWS_COUNT")]
        public static int CampaignRefreshViewsCount {
            get {
                if (CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId == IntPtr.Zero)
                    CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_REFRESH_VIEWS_COUNT", "I");
                return JNIEnv.GetStaticIntField (class_ref, CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId);
            }
            set {
                if (CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId == IntPtr.Zero)
                    CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_REFRESH_VIEWS_COUNT", "I");
                JNIEnv.SetStaticField (class_ref, CAMPAIGN_REFRESH_VIEWS_COUNT_jfieldId, value);
            }
        }

        /// <summary>
        /// Field ID cache for the int field CAMPAIGN_REFRESH_VIEWS_MAX.
        /// </summary>
        static IntPtr CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId;

        /// <summary>
        /// The value lives on the Java side. This property only reads and writes that static int.
        /// </summary>
        [Register ("CAMPAIGN_REFRESH_VIEWS_MAX")]
        public static int CampaignRefreshViewsMax {
            get {
                if (CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId == IntPtr.Zero)
                    CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_REFRESH_VIEWS_MAX", "I");
                return JNIEnv.GetStaticIntField (class_ref, CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId);
            }
            set {
                if (CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId == IntPtr.Zero)
                    CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "CAMPAIGN_REFRESH_VIEWS_MAX", "I");
                JNIEnv.SetStaticField (class_ref, CAMPAIGN_REFRESH_VIEWS_MAX_jfieldId, value);
            }
        }

        /// <summary>
        /// Field ID cache for RUN_WEBVIEW_TESTS, which is typed as the boxed java.lang.Boolean
        /// rather than a primitive.
        /// </summary>
        static IntPtr RUN_WEBVIEW_TESTS_jfieldId;

        /// <summary>
        /// The field is an object reference, not a primitive boolean, so the property exposes the
        /// Java.Lang.Boolean wrapper type instead of bool.
        /// </summary>
        [Register ("RUN_WEBVIEW_TESTS")]
        public static Java.Lang.Boolean RunWebviewTests {
            get {
                // "Ljava/lang/Boolean;" selects the boxed object type. Using "Z" here would target
                // a primitive field and fail to match.
                if (RUN_WEBVIEW_TESTS_jfieldId == IntPtr.Zero)
                    RUN_WEBVIEW_TESTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RUN_WEBVIEW_TESTS", "Ljava/lang/Boolean;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, RUN_WEBVIEW_TESTS_jfieldId);
                // GetObject wraps the returned handle in a Java.Lang.Boolean peer and takes over
                // the local reference.
                return Java.Lang.Object.GetObject<Java.Lang.Boolean> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (RUN_WEBVIEW_TESTS_jfieldId == IntPtr.Zero)
                    RUN_WEBVIEW_TESTS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "RUN_WEBVIEW_TESTS", "Ljava/lang/Boolean;");
                // ToLocalJniHandle gives a new local reference to the Java object behind the
                // managed value. The setter owns it.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, RUN_WEBVIEW_TESTS_jfieldId, native_value);
                // Releases that local reference after the store, while the static field keeps its
                // own reference to the object.
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for SELECTED_CAMPAIGN, whose Java type is named in its descriptor.
        /// </summary>
        static IntPtr SELECTED_CAMPAIGN_jfieldId;

        /// <summary>
        /// An object-typed static field. Reads return a managed UnityAdsCampaign peer, and writes
        /// store the Java object behind the given peer.
        /// </summary>
        [Register ("SELECTED_CAMPAIGN")]
        public static Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign SelectedCampaign {
            get {
                if (SELECTED_CAMPAIGN_jfieldId == IntPtr.Zero)
                    SELECTED_CAMPAIGN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SELECTED_CAMPAIGN", "Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, SELECTED_CAMPAIGN_jfieldId);
                // GetObject with TransferLocalRef wraps the handle as a UnityAdsCampaign and takes
                // ownership of the local reference.
                return Java.Lang.Object.GetObject<Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaign> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (SELECTED_CAMPAIGN_jfieldId == IntPtr.Zero)
                    SELECTED_CAMPAIGN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "SELECTED_CAMPAIGN", "Lcom/unity3d/ads/android/campaign/UnityAdsCampaign;");
                // Gets a local handle for the campaign's Java object. It is released right after
                // SetStaticField.
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, SELECTED_CAMPAIGN_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the boxed Boolean field TESTMODE_ENABLED.
        /// </summary>
        static IntPtr TESTMODE_ENABLED_jfieldId;

        /// <summary>
        /// Same boxed Boolean pattern as RunWebviewTests: getters wrap the result, and setters pass
        /// a local handle and then release it.
        /// </summary>
        [Register ("TESTMODE_ENABLED")]
        public static Java.Lang.Boolean TestmodeEnabled {
            get {
                if (TESTMODE_ENABLED_jfieldId == IntPtr.Zero)
                    TESTMODE_ENABLED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TESTMODE_ENABLED", "Ljava/lang/Boolean;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TESTMODE_ENABLED_jfieldId);
                return Java.Lang.Object.GetObject<Java.Lang.Boolean> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TESTMODE_ENABLED_jfieldId == IntPtr.Zero)
                    TESTMODE_ENABLED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TESTMODE_ENABLED", "Ljava/lang/Boolean;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, TESTMODE_ENABLED_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field TEST_DATA.
        /// </summary>
        static IntPtr TEST_DATA_jfieldId;

        /// <summary>
        /// String field accessor with the same create, store and release sequence in its setter.
        /// </summary>
        [Register ("TEST_DATA")]
        public static string TestData {
            get {
                if (TEST_DATA_jfieldId == IntPtr.Zero)
                    TEST_DATA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_DATA", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEST_DATA_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TEST_DATA_jfieldId == IntPtr.Zero)
                    TEST_DATA_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_DATA", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, TEST_DATA_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field TEST_DEVELOPER_ID.
        /// </summary>
        static IntPtr TEST_DEVELOPER_ID_jfieldId;

        [Register ("TEST_DEVELOPER_ID")]
        public static string TestDeveloperId {
            get {
                if (TEST_DEVELOPER_ID_jfieldId == IntPtr.Zero)
                    TEST_DEVELOPER_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_DEVELOPER_ID", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEST_DEVELOPER_ID_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TEST_DEVELOPER_ID_jfieldId == IntPtr.Zero)
                    TEST_DEVELOPER_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_DEVELOPER_ID", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, TEST_DEVELOPER_ID_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field TEST_JAVASCRIPT.
        /// </summary>
        static IntPtr TEST_JAVASCRIPT_jfieldId;

        /// <summary>
        /// Transfers the full string across JNI on each get and each set. The value is not cached
        /// in C#.
        /// </summary>
        [Register ("TEST_JAVASCRIPT")]
        public static string TestJavascript {
            get {
                if (TEST_JAVASCRIPT_jfieldId == IntPtr.Zero)
                    TEST_JAVASCRIPT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_JAVASCRIPT", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEST_JAVASCRIPT_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TEST_JAVASCRIPT_jfieldId == IntPtr.Zero)
                    TEST_JAVASCRIPT_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_JAVASCRIPT", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, TEST_JAVASCRIPT_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field TEST_OPTIONS_ID.
        /// </summary>
        static IntPtr TEST_OPTIONS_ID_jfieldId;

        [Register ("TEST_OPTIONS_ID")]
        public static string TestOptionsId {
            get {
                if (TEST_OPTIONS_ID_jfieldId == IntPtr.Zero)
                    TEST_OPTIONS_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_OPTIONS_ID", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEST_OPTIONS_ID_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TEST_OPTIONS_ID_jfieldId == IntPtr.Zero)
                    TEST_OPTIONS_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_OPTIONS_ID", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, TEST_OPTIONS_ID_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field TEST_URL.
        /// </summary>
        static IntPtr TEST_URL_jfieldId;

        [Register ("TEST_URL")]
        public static string TestUrl {
            get {
                if (TEST_URL_jfieldId == IntPtr.Zero)
                    TEST_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_URL", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, TEST_URL_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (TEST_URL_jfieldId == IntPtr.Zero)
                    TEST_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "TEST_URL", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, TEST_URL_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field UNITY_ADS_BASE_URL.
        /// </summary>
        static IntPtr UNITY_ADS_BASE_URL_jfieldId;

        /// <summary>
        /// Each get re-reads the Java field, so it reflects any assignment made on the Java side
        /// since the last read.
        /// </summary>
        [Register ("UNITY_ADS_BASE_URL")]
        public static string UnityAdsBaseUrl {
            get {
                if (UNITY_ADS_BASE_URL_jfieldId == IntPtr.Zero)
                    UNITY_ADS_BASE_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_ADS_BASE_URL", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNITY_ADS_BASE_URL_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (UNITY_ADS_BASE_URL_jfieldId == IntPtr.Zero)
                    UNITY_ADS_BASE_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_ADS_BASE_URL", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, UNITY_ADS_BASE_URL_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field UNITY_ADS_GAMER_ID.
        /// </summary>
        static IntPtr UNITY_ADS_GAMER_ID_jfieldId;

        [Register ("UNITY_ADS_GAMER_ID")]
        public static string UnityAdsGamerId {
            get {
                if (UNITY_ADS_GAMER_ID_jfieldId == IntPtr.Zero)
                    UNITY_ADS_GAMER_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_ADS_GAMER_ID", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNITY_ADS_GAMER_ID_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (UNITY_ADS_GAMER_ID_jfieldId == IntPtr.Zero)
                    UNITY_ADS_GAMER_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_ADS_GAMER_ID", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, UNITY_ADS_GAMER_ID_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field UNITY_ADS_GAME_ID.
        /// </summary>
        static IntPtr UNITY_ADS_GAME_ID_jfieldId;

        [Register ("UNITY_ADS_GAME_ID")]
        public static string UnityAdsGameId {
            get {
                if (UNITY_ADS_GAME_ID_jfieldId == IntPtr.Zero)
                    UNITY_ADS_GAME_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_ADS_GAME_ID", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNITY_ADS_GAME_ID_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (UNITY_ADS_GAME_ID_jfieldId == IntPtr.Zero)
                    UNITY_ADS_GAME_ID_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_ADS_GAME_ID", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, UNITY_ADS_GAME_ID_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the boxed Boolean field UNITY_DEVELOPER_INTERNAL_TEST.
        /// </summary>
        static IntPtr UNITY_DEVELOPER_INTERNAL_TEST_jfieldId;

        /// <summary>
        /// Boxed Boolean accessor. It wraps the field on read and passes and then releases a local
        /// handle on write.
        /// </summary>
        [Register ("UNITY_DEVELOPER_INTERNAL_TEST")]
        public static Java.Lang.Boolean UnityDeveloperInternalTest {
            get {
                if (UNITY_DEVELOPER_INTERNAL_TEST_jfieldId == IntPtr.Zero)
                    UNITY_DEVELOPER_INTERNAL_TEST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_DEVELOPER_INTERNAL_TEST", "Ljava/lang/Boolean;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, UNITY_DEVELOPER_INTERNAL_TEST_jfieldId);
                return Java.Lang.Object.GetObject<Java.Lang.Boolean> (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (UNITY_DEVELOPER_INTERNAL_TEST_jfieldId == IntPtr.Zero)
                    UNITY_DEVELOPER_INTERNAL_TEST_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "UNITY_DEVELOPER_INTERNAL_TEST", "Ljava/lang/Boolean;");
                IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
                JNIEnv.SetStaticField (class_ref, UNITY_DEVELOPER_INTERNAL_TEST_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Field ID cache for the string field WEBVIEW_BASE_URL, the last of the static field
        /// bindings.
        /// </summary>
        static IntPtr WEBVIEW_BASE_URL_jfieldId;

        [Register ("WEBVIEW_BASE_URL")]
        public static string WebviewBaseUrl {
            get {
                if (WEBVIEW_BASE_URL_jfieldId == IntPtr.Zero)
                    WEBVIEW_BASE_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WEBVIEW_BASE_URL", "Ljava/lang/String;");
                IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, WEBVIEW_BASE_URL_jfieldId);
                return JNIEnv.GetString (__ret, JniHandleOwnership.TransferLocalRef);
            }
            set {
                if (WEBVIEW_BASE_URL_jfieldId == IntPtr.Zero)
                    WEBVIEW_BASE_URL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "WEBVIEW_BASE_URL", "Ljava/lang/String;");
                IntPtr native_value = JNIEnv.NewString (value);
                JNIEnv.SetStaticField (class_ref, WEBVIEW_BASE_URL_jfieldId, native_value);
                JNIEnv.DeleteLocalRef (native_value);
            }
        }

        /// <summary>
        /// Holds the class handle that FindClass stores through its ref parameter. Zero means the
        /// class has not been looked up yet.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                // Passing java_class_handle by ref lets FindClass keep the handle it finds. Every
                // field and method ID lookup in this class goes through this property.
                return JNIEnv.FindClass ("com/unity3d/ads/android/properties/UnityAdsProperties", ref java_class_handle);
            }
        }

        /// <summary>
        /// Tells Java.Lang.Object which Java class this binding stands for. It is used to tell
        /// calls on this exact class apart from calls on subclasses.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        /// <summary>
        /// The managed counterpart of ThresholdClass, naming the C# type bound to that Java class.
        /// </summary>
        protected override global::System.Type ThresholdType {
            get { return typeof (UnityAdsProperties); }
        }

        /// <summary>
        /// Wraps an existing Java object handle instead of creating one. The transfer argument
        /// decides whether this wrapper takes ownership of the reference.
        /// </summary>
        protected UnityAdsProperties (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Caches the method ID of the Java no-argument constructor, resolved on the first direct
        /// construction.
        /// </summary>
        static IntPtr id_ctor;
        [Register (".ctor", "()V", "")]
        public UnityAdsProperties () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If the base constructor already attached a handle, no second Java object is created.
            if (Handle != IntPtr.Zero)
                return;

            // For a C# subclass, the Java object is created from the subclass's own type. This
            // keeps the Java side matched to the derived type instead of the base class.
            if (GetType () != typeof (UnityAdsProperties)) {
                // StartCreateInstance allocates the Java object, and SetHandle binds it to this
                // wrapper before the constructor body runs.
                SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]), JniHandleOwnership.TransferLocalRef);
                // FinishCreateInstance then runs the "()V" Java constructor on the already-bound
                // handle.
                JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
                return;
            }

            // "<init>" with "()V" is the JNI name and signature of a constructor taking no
            // arguments and returning void.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            // Allocation and constructor call are split so the handle is registered before Java
            // constructor code can run.
            SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor, new JValue [0]), JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor, new JValue [0]);
        }

        /// <summary>
        /// Method ID cache for the static getBaseActivity call, resolved on first access.
        /// </summary>
        static IntPtr id_getBaseActivity;
        public static global::Android.App.Activity BaseActivity {
            [Register ("getBaseActivity", "()Landroid/app/Activity;", "GetGetBaseActivityHandler")]
            get {
                if (id_getBaseActivity == IntPtr.Zero)
                    id_getBaseActivity = JNIEnv.GetStaticMethodID (class_ref, "getBaseActivity", "()Landroid/app/Activity;");
                // Calls the static Java method and wraps the returned handle as an Activity peer,
                // taking over its local reference.
                return Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallStaticObjectMethod (class_ref, id_getBaseActivity), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Method ID cache for the static getCampaignQueryUrl call.
        /// </summary>
        static IntPtr id_getCampaignQueryUrl;
        public static string CampaignQueryUrl {
            [Register ("getCampaignQueryUrl", "()Ljava/lang/String;", "GetGetCampaignQueryUrlHandler")]
            get {
                if (id_getCampaignQueryUrl == IntPtr.Zero)
                    id_getCampaignQueryUrl = JNIEnv.GetStaticMethodID (class_ref, "getCampaignQueryUrl", "()Ljava/lang/String;");
                // The Java method assembles the string. GetString copies the result and releases
                // the returned local reference.
                return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod (class_ref, id_getCampaignQueryUrl), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Method ID cache for the static getCurrentActivity call.
        /// </summary>
        static IntPtr id_getCurrentActivity;
        public static global::Android.App.Activity CurrentActivity {
            [Register ("getCurrentActivity", "()Landroid/app/Activity;", "GetGetCurrentActivityHandler")]
            get {
                if (id_getCurrentActivity == IntPtr.Zero)
                    id_getCurrentActivity = JNIEnv.GetStaticMethodID (class_ref, "getCurrentActivity", "()Landroid/app/Activity;");
                // Calls the Java method on every access. The returned Activity is not cached in
                // C#.
                return Java.Lang.Object.GetObject<global::Android.App.Activity> (JNIEnv.CallStaticObjectMethod (class_ref, id_getCurrentActivity), JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Method ID cache for isActivityDestroyed. The field name encodes the parameter type so
        /// overloads would not share an ID.
        /// </summary>
        static IntPtr id_isActivityDestroyed_Landroid_app_Activity_;
        [Register ("isActivityDestroyed", "(Landroid/app/Activity;)Z", "")]
        public static bool IsActivityDestroyed (global::Android.App.Activity p0)
        {
            if (id_isActivityDestroyed_Landroid_app_Activity_ == IntPtr.Zero)
               id_isActivityDestroyed_Landroid_app_Activity_ = JNIEnv.GetStaticMethodID (class_ref, "isActivityDestroyed", "(Landroid/app/Activity;)Z");
            // new JValue(p0) passes the Activity's Java handle as the argument. The trailing "Z"
            // in the signature means the Java method returns a primitive boolean.
            bool __ret = JNIEnv.CallStaticBooleanMethod  (class_ref, id_isActivityDestroyed_Landroid_app_Activity_, new JValue (p0));
            return __ret;
        }

        /// <summary>
        /// Method ID cache for the static setExtraParams call, which takes a java.util.Map.
        /// </summary>
        static IntPtr id_setExtraParams_Ljava_util_Map_;
        [Register ("setExtraParams", "(Ljava/util/Map;)V", "")]
        public static void SetExtraParams (System.Collections.IDictionary p0)
        {
            if (id_setExtraParams_Ljava_util_Map_ == IntPtr.Zero)
               id_setExtraParams_Ljava_util_Map_ = JNIEnv.GetStaticMethodID (class_ref, "setExtraParams", "(Ljava/util/Map;)V");
            // JavaDictionary.ToLocalJniHandle converts the .NET dictionary into a Java Map and
            // returns a local reference that this method owns.
            IntPtr native_p0 = JavaDictionary.ToLocalJniHandle (p0);
            JNIEnv.CallStaticVoidMethod  (class_ref, id_setExtraParams_Ljava_util_Map_, new JValue (native_p0));
            // The Map's local reference is released after the Java call returns. Anything the Java
            // side needs to keep must be held by its own references.
            JNIEnv.DeleteLocalRef (native_p0);
        }
    }
}
