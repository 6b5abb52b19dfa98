/*
 * Exposes to .NET code the Java class registered under the same name: a cached JNI class handle,
 * the plumbing that lets the runtime create or adopt a Java instance, and a long list of string
 * constants. The constants are C# compile-time values, so callers read them directly and no JNI
 * call is involved; each Register attribute only records the Java field name the constant mirrors.
 * The constructor is the only code that touches JNI. It resolves the class through class_ref,
 * caches the constructor method ID once, then allocates and initializes the Java object and binds
 * its handle to this wrapper. Many constants share a string value across groups, so an equal
 * string does not show which group it came from.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Unity3d.Ads.Android.Properties
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.unity3d.ads.android.properties']/class[@name='UnityAdsConstants']"
	[global::Android.Runtime.Register ("com/unity3d/ads/android/properties/UnityAdsConstants", DoNotGenerateAcw=true)]
	public class UnityAdsConstants : global::Java.Lang.Object {

		/// <summary>
		/// Cached handle to the Java class. It starts as IntPtr.Zero, is filled by the first read
		/// of class_ref, and is then reused by every later read, across all instances, because it
		/// is static.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Resolves the Java class by its slash-separated JNI name. JNIEnv.FindClass takes
		/// java_class_handle by ref, so the lookup runs only while the field is still zero and
		/// later calls return the stored handle. ThresholdClass and the default constructor both
		/// depend on this.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/unity3d/ads/android/properties/UnityAdsConstants", ref java_class_handle);
			}
		}

		/// <summary>
		/// Reports to the Java.Lang.Object base which Java class this wrapper binds, taken from the
		/// cached class_ref, so it costs a lookup only on first use.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// The managed type that pairs with ThresholdClass. It stays UnityAdsConstants even for a
		/// subclass instance, because it names this binding's own type and not GetType().
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (UnityAdsConstants); }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java object that already exists. transfer decides
		/// whether this wrapper takes over the given reference or leaves it with the caller. No
		/// Java constructor runs on this path.
		/// </summary>
		protected UnityAdsConstants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// JNI method ID of the Java no-argument constructor. It is looked up at most once, while
		/// still zero, and shared by all instances, since a method ID stays valid while its class
		/// is loaded.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.unity3d.ads.android.properties']/class[@name='UnityAdsConstants']/constructor[@name='UnityAdsConstants' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public UnityAdsConstants ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Passing IntPtr.Zero to the base leaves no Java object attached, so a non-zero Handle
			// here means one was already bound during base construction, and the method returns
			// rather than create a second one.
			if (Handle != IntPtr.Zero)
				return;

			// A managed subclass needs a Java object of its own Java counterpart type, not of this
			// class. Creation therefore goes through the subclass's type with the "()V" signature
			// instead of class_ref and id_ctor.
			if (GetType () != typeof (UnityAdsConstants)) {
				// StartCreateInstance yields a new local reference, and TransferLocalRef hands it
				// to SetHandle, which makes this wrapper its owner.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
						JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor on the object allocated above. Handle is
				// set between the two steps, before the Java constructor runs.
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
				return;
			}

			// "<init>" with signature "()V" is the JNI name of a constructor that takes no
			// arguments and returns void. The lookup is skipped once id_ctor is non-zero.
			if (id_ctor == IntPtr.Zero)
				id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
			// Same two-step pattern as the subclass branch, but keyed by the cached class and
			// constructor ID, so after the first instance this path does no name lookups.
			SetHandle (
					global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
					JniHandleOwnership.TransferLocalRef);
			// After this call the wrapper owns a fully constructed Java object of the bound class.
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
		}

		/// <summary>
		/// Each constant below is a C# const, so its value is copied into any assembly that reads
		/// it when that assembly is built, and nothing reads the Java field at run time. Editing a
		/// value here changes what .NET code sends or compares but not the Java class, so the two
		/// agree only while their texts match. Callers built earlier keep the old text until they
		/// are rebuilt.
		/// </summary>
		[global::Android.Runtime.Register ("CACHE_DIR_NAME")]
		public const String CacheDirName = "UnityAdsVideoCache";
		/// <summary>
		/// A file name including its extension, unlike CacheDirName, which is a bare directory
		/// name. Neither contains a path separator.
		/// </summary>
		[global::Android.Runtime.Register ("CACHE_MANIFEST_FILENAME")]
		public const String CacheManifestFilename = "manifest.json";
		[global::Android.Runtime.Register ("LOG_NAME")]
		public const String LogName = "UnityAds";
		[global::Android.Runtime.Register ("PENDING_REQUESTS_FILENAME")]
		public const String PendingRequestsFilename = "pendingrequests.dat";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_EVENTTYPE_OPENAPPSTORE")]
		public const String UnityAdsAnalyticsEventtypeOpenappstore = "openAppStore";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_EVENTTYPE_SKIPVIDEO")]
		public const String UnityAdsAnalyticsEventtypeSkipvideo = "skipVideo";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_EVENTTYPE_VIDEOERROR")]
		public const String UnityAdsAnalyticsEventtypeVideoerror = "videoError";
		/// <summary>
		/// Ends in a slash, as does UnityAdsAnalyticsTrackingPath, so text appended directly stays
		/// a separate path segment: "games/" followed by "x" gives "games/x".
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_INSTALLTRACKING_PATH")]
		public const String UnityAdsAnalyticsInstalltrackingPath = "games/";
		/// <summary>
		/// "gameId" here has the same text as UnityAdsCampaignGameIdKey,
		/// UnityAdsInitQueryparamGameidKey and UnityAdsWebviewDataparamGameidKey, so comparing a
		/// string against any one of them matches all four.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_EVENTTYPE_KEY")]
		public const String UnityAdsAnalyticsQueryparamEventtypeKey = "type";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_GAMEID_KEY")]
		public const String UnityAdsAnalyticsQueryparamGameidKey = "gameId";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_GAMERSID_KEY")]
		public const String UnityAdsAnalyticsQueryparamGamersidKey = "sid";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_PROVIDERID_KEY")]
		public const String UnityAdsAnalyticsQueryparamProvideridKey = "providerId";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_REWARDITEM_KEY")]
		public const String UnityAdsAnalyticsQueryparamRewarditemKey = "rewardItem";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_TRACKINGID_KEY")]
		public const String UnityAdsAnalyticsQueryparamTrackingidKey = "trackingId";
		/// <summary>
		/// UnityAdsWebviewApiZoneKey has the same value "zone". UnityAdsZonesKey and
		/// UnityAdsWebviewDataparamZonesKey use the plural "zones" and do not match it.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_QUERYPARAM_ZONE_KEY")]
		public const String UnityAdsAnalyticsQueryparamZoneKey = "zone";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_TRACKING_PATH")]
		public const String UnityAdsAnalyticsTrackingPath = "gamers/";
		[global::Android.Runtime.Register ("UNITY_ADS_ANALYTICS_URL_KEY")]
		public const String UnityAdsAnalyticsUrlKey = "analyticsUrl";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGNS_KEY")]
		public const String UnityAdsCampaignsKey = "campaigns";
		/// <summary>
		/// Shares its text with UnityAdsZoneAllowVideoSkipInSecondsKey, and
		/// UnityAdsCampaignDisablebackbuttonKey shares its text with
		/// UnityAdsZoneDisableBackButtonForSeconds, so the campaign and zone constants carry the
		/// same field names. Changing one copy alone makes them differ.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_ALLOWVIDEOSKIP_KEY")]
		public const String UnityAdsCampaignAllowvideoskipKey = "allowSkipVideoInSeconds";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_ALLOW_CACHE_KEY")]
		public const String UnityAdsCampaignAllowCacheKey = "allowCache";
		/// <summary>
		/// Same text as UnityAdsPlaystoreBypassappsheetKey. Likewise UnityAdsCampaignClickurlKey
		/// and UnityAdsCampaignItunesidKey equal the Playstore clickUrl and iTunesId keys, and
		/// "clickUrl" also appears as UnityAdsWebviewEventdataClickurlKey.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_BYPASSAPPSHEET_KEY")]
		public const String UnityAdsCampaignBypassappsheetKey = "bypassAppSheet";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_CACHE_VIDEO_KEY")]
		public const String UnityAdsCampaignCacheVideoKey = "cacheVideo";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_CLICKURL_KEY")]
		public const String UnityAdsCampaignClickurlKey = "clickUrl";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_DISABLEBACKBUTTON_KEY")]
		public const String UnityAdsCampaignDisablebackbuttonKey = "disableBackButtonForSeconds";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_ENDSCREEN_KEY")]
		public const String UnityAdsCampaignEndscreenKey = "endScreen";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_GAME_ID_KEY")]
		public const String UnityAdsCampaignGameIdKey = "gameId";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_GAME_NAME_KEY")]
		public const String UnityAdsCampaignGameNameKey = "gameName";
		/// <summary>
		/// "id" is also the value of UnityAdsZoneIdKey, and UnityAdsCampaignPictureKey shares
		/// "picture" with UnityAdsRewardPictureKey.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_ID_KEY")]
		public const String UnityAdsCampaignIdKey = "id";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_ITUNESID_KEY")]
		public const String UnityAdsCampaignItunesidKey = "iTunesId";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_PICTURE_KEY")]
		public const String UnityAdsCampaignPictureKey = "picture";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_REFRESH_SECONDS_KEY")]
		public const String UnityAdsCampaignRefreshSecondsKey = "refreshCampaignsAfterSeconds";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_REFRESH_VIEWS_KEY")]
		public const String UnityAdsCampaignRefreshViewsKey = "refreshCampaignsAfterViewed";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_STOREID_KEY")]
		public const String UnityAdsCampaignStoreidKey = "storeId";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_TAGLINE_KEY")]
		public const String UnityAdsCampaignTaglineKey = "tagLine";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_TRAILER_DOWNLOADABLE_KEY")]
		public const String UnityAdsCampaignTrailerDownloadableKey = "trailerDownloadable";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_TRAILER_SIZE_KEY")]
		public const String UnityAdsCampaignTrailerSizeKey = "trailerSize";
		[global::Android.Runtime.Register ("UNITY_ADS_CAMPAIGN_TRAILER_STREAMING_KEY")]
		public const String UnityAdsCampaignTrailerStreamingKey = "trailerStreaming";
		/// <summary>
		/// Unlike the key constants around it, this holds a value, the literal text "unknown",
		/// rather than a field name.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_DEVICEID_UNKNOWN")]
		public const String UnityAdsDeviceidUnknown = "unknown";
		[global::Android.Runtime.Register ("UNITY_ADS_FAILED_URL_BODY_KEY")]
		public const String UnityAdsFailedUrlBodyKey = "body";
		[global::Android.Runtime.Register ("UNITY_ADS_FAILED_URL_METHODTYPE_KEY")]
		public const String UnityAdsFailedUrlMethodtypeKey = "methodType";
		[global::Android.Runtime.Register ("UNITY_ADS_FAILED_URL_REQUESTTYPE_KEY")]
		public const String UnityAdsFailedUrlRequesttypeKey = "requestType";
		/// <summary>
		/// The five failed-URL constants are short camel-case names with no common prefix, so their
		/// texts cannot be told apart from other keys by shape alone; "url", for instance, is plain
		/// and generic.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_FAILED_URL_RETRIES_KEY")]
		public const String UnityAdsFailedUrlRetriesKey = "retries";
		[global::Android.Runtime.Register ("UNITY_ADS_FAILED_URL_URL_KEY")]
		public const String UnityAdsFailedUrlUrlKey = "url";
		[global::Android.Runtime.Register ("UNITY_ADS_GAMER_ID_KEY")]
		public const String UnityAdsGamerIdKey = "gamerId";
		/// <summary>
		/// Values in this group are camel-case field names. The event type values further down all
		/// begin with the common text "videoAnalyticsEvent".
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_BUFFERINGDURATION_KEY")]
		public const String UnityAdsGoogleAnalyticsEventBufferingdurationKey = "bufferingDuration";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_CACHINGDURATION_KEY")]
		public const String UnityAdsGoogleAnalyticsEventCachingdurationKey = "cachingDuration";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_CAMPAIGNID_KEY")]
		public const String UnityAdsGoogleAnalyticsEventCampaignidKey = "campaignId";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_CONNECTIONTYPE_KEY")]
		public const String UnityAdsGoogleAnalyticsEventConnectiontypeKey = "connectionType";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_KEY")]
		public const String UnityAdsGoogleAnalyticsEventKey = "googleAnalyticsEvent";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_TYPE_KEY")]
		public const String UnityAdsGoogleAnalyticsEventTypeKey = "eventType";
		/// <summary>
		/// The four event type values all start with "videoAnalyticsEvent", so a prefix test on
		/// that text matches each of them and none of the shorter texts such as "videoError" in
		/// UnityAdsAnalyticsEventtypeVideoerror.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_TYPE_VIDEOABORT")]
		public const String UnityAdsGoogleAnalyticsEventTypeVideoabort = "videoAnalyticsEventAbort";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_TYPE_VIDEOCACHING")]
		public const String UnityAdsGoogleAnalyticsEventTypeVideocaching = "videoAnalyticsEventCaching";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_TYPE_VIDEOERROR")]
		public const String UnityAdsGoogleAnalyticsEventTypeVideoerror = "videoAnalyticsEventError";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_TYPE_VIDEOPLAY")]
		public const String UnityAdsGoogleAnalyticsEventTypeVideoplay = "videoAnalyticsEventPlay";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VALUE_KEY")]
		public const String UnityAdsGoogleAnalyticsEventValueKey = "eventValue";
		/// <summary>
		/// The abort values are single lower-case words. "skip" here differs from
		/// UnityAdsAnalyticsEventtypeSkipvideo, whose text is "skipVideo".
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOABORT_BACK")]
		public const String UnityAdsGoogleAnalyticsEventVideoabortBack = "back";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOABORT_EXIT")]
		public const String UnityAdsGoogleAnalyticsEventVideoabortExit = "exit";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOABORT_HIDDEN")]
		public const String UnityAdsGoogleAnalyticsEventVideoabortHidden = "hidden";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOABORT_SKIP")]
		public const String UnityAdsGoogleAnalyticsEventVideoabortSkip = "skip";
		/// <summary>
		/// "completed" is also the value of UnityAdsWebviewViewtypeCompleted, and "start" below
		/// equals UnityAdsWebviewViewtypeStart, so these strings alone do not show whether they
		/// came from a caching event or a view type.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOCACHING_COMPLETED")]
		public const String UnityAdsGoogleAnalyticsEventVideocachingCompleted = "completed";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOCACHING_FAILED")]
		public const String UnityAdsGoogleAnalyticsEventVideocachingFailed = "failed";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOCACHING_START")]
		public const String UnityAdsGoogleAnalyticsEventVideocachingStart = "start";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOPLAYBACKTYPE_KEY")]
		public const String UnityAdsGoogleAnalyticsEventVideoplaybacktypeKey = "videoPlaybackType";
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOPLAY_CACHED")]
		public const String UnityAdsGoogleAnalyticsEventVideoplayCached = "cached";
		/// <summary>
		/// The value is "stream", which shares no text with the member name; matching on this
		/// string must use "stream".
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_GOOGLE_ANALYTICS_EVENT_VIDEOPLAY_HLSL")]
		public const String UnityAdsGoogleAnalyticsEventVideoplayHlsl = "stream";
		/// <summary>
		/// The init query-parameter keys below and the webview data-parameter keys further down
		/// repeat most of the same texts, such as "androidId" and "screenSize". Each group has its
		/// own constant, so changing one does not change the other. This key also equals
		/// UnityAdsGoogleAnalyticsEventCampaignidKey's neighbour
		/// UnityAdsGoogleAnalyticsEventConnectiontypeKey only for connectionType, noted below.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_ADVERTISINGTRACKINGID_KEY")]
		public const String UnityAdsInitQueryparamAdvertisingtrackingidKey = "advertisingTrackingId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_ANDROIDID_KEY")]
		public const String UnityAdsInitQueryparamAndroididKey = "androidId";
		/// <summary>
		/// Same text "connectionType" as UnityAdsGoogleAnalyticsEventConnectiontypeKey.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_CONNECTIONTYPE_KEY")]
		public const String UnityAdsInitQueryparamConnectiontypeKey = "connectionType";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_DEVICEID_KEY")]
		public const String UnityAdsInitQueryparamDeviceidKey = "deviceId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_DEVICETYPE_KEY")]
		public const String UnityAdsInitQueryparamDevicetypeKey = "deviceType";
		/// <summary>
		/// connectionType, encrypted, hardwareVersion, odin1Id and test appear only in this init
		/// group, while campaignData, sdkIsCurrent and zones appear only in the webview
		/// data-parameter group.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_ENCRYPTED_KEY")]
		public const String UnityAdsInitQueryparamEncryptedKey = "encrypted";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_GAMEID_KEY")]
		public const String UnityAdsInitQueryparamGameidKey = "gameId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_HARDWAREVERSION_KEY")]
		public const String UnityAdsInitQueryparamHardwareversionKey = "hardwareVersion";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_MACADDRESS_KEY")]
		public const String UnityAdsInitQueryparamMacaddressKey = "macAddress";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_ODIN1ID_KEY")]
		public const String UnityAdsInitQueryparamOdin1idKey = "odin1Id";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_OPENUDID_KEY")]
		public const String UnityAdsInitQueryparamOpenudidKey = "openUdid";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_PLATFORM_KEY")]
		public const String UnityAdsInitQueryparamPlatformKey = "platform";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_RAWADVERTISINGTRACKINGID_KEY")]
		public const String UnityAdsInitQueryparamRawadvertisingtrackingidKey = "rawAdvertisingTrackingId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_RAWANDROIDID_KEY")]
		public const String UnityAdsInitQueryparamRawandroididKey = "rawAndroidId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_SCREENDENSITY_KEY")]
		public const String UnityAdsInitQueryparamScreendensityKey = "screenDensity";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_SCREENSIZE_KEY")]
		public const String UnityAdsInitQueryparamScreensizeKey = "screenSize";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_SDKVERSION_KEY")]
		public const String UnityAdsInitQueryparamSdkversionKey = "sdkVersion";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_SERIALID_KEY")]
		public const String UnityAdsInitQueryparamSerialidKey = "serialId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_SOFTWAREVERSION_KEY")]
		public const String UnityAdsInitQueryparamSoftwareversionKey = "softwareVersion";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_TELEPHONYID_KEY")]
		public const String UnityAdsInitQueryparamTelephonyidKey = "telephonyId";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_TEST_KEY")]
		public const String UnityAdsInitQueryparamTestKey = "test";
		[global::Android.Runtime.Register ("UNITY_ADS_INIT_QUERYPARAM_TRACKINGENABLED_KEY")]
		public const String UnityAdsInitQueryparamTrackingenabledKey = "trackingEnabled";
		/// <summary>
		/// Same text "itemKey" as UnityAdsWebviewApiRewardItemKey, while UnityAdsRewardItemkeyKey
		/// below is just "key"; similar member names do not imply similar values.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ITEMKEY_KEY")]
		public const String UnityAdsItemkeyKey = "itemKey";
		[global::Android.Runtime.Register ("UNITY_ADS_JSON_DATA_ROOTKEY")]
		public const String UnityAdsJsonDataRootkey = "data";
		/// <summary>
		/// "campaignId" is shared by three constants: this one,
		/// UnityAdsGoogleAnalyticsEventCampaignidKey and UnityAdsWebviewEventdataCampaignidKey.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_NATIVEEVENT_CAMPAIGNID_KEY")]
		public const String UnityAdsNativeeventCampaignidKey = "campaignId";
		/// <summary>
		/// Native event names are camel-case words with no prefix. The UnityAdsWebviewApi action
		/// texts are camel-case too, except UnityAdsWebviewApiActionVideostartedplaying, which is
		/// written with underscores.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_NATIVEEVENT_HIDESPINNER")]
		public const String UnityAdsNativeeventHidespinner = "hideSpinner";
		[global::Android.Runtime.Register ("UNITY_ADS_NATIVEEVENT_SHOWERROR")]
		public const String UnityAdsNativeeventShowerror = "showError";
		[global::Android.Runtime.Register ("UNITY_ADS_NATIVEEVENT_SHOWSPINNER")]
		public const String UnityAdsNativeeventShowspinner = "showSpinner";
		[global::Android.Runtime.Register ("UNITY_ADS_NATIVEEVENT_VIDEOCOMPLETED")]
		public const String UnityAdsNativeeventVideocompleted = "videoCompleted";
		[global::Android.Runtime.Register ("UNITY_ADS_NATIVESDKVERSION_KEY")]
		public const String UnityAdsNativesdkversionKey = "nativeSdkVersion";
		[global::Android.Runtime.Register ("UNITY_ADS_PLAYSTORE_BYPASSAPPSHEET_KEY")]
		public const String UnityAdsPlaystoreBypassappsheetKey = "bypassAppSheet";
		[global::Android.Runtime.Register ("UNITY_ADS_PLAYSTORE_CLICKURL_KEY")]
		public const String UnityAdsPlaystoreClickurlKey = "clickUrl";
		[global::Android.Runtime.Register ("UNITY_ADS_PLAYSTORE_ITUNESID_KEY")]
		public const String UnityAdsPlaystoreItunesidKey = "iTunesId";
		/// <summary>
		/// Upper-case HTTP method names. HTTP method tokens are case-sensitive, so these must keep
		/// their case.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_REQUEST_METHOD_GET")]
		public const String UnityAdsRequestMethodGet = "GET";
		[global::Android.Runtime.Register ("UNITY_ADS_REQUEST_METHOD_POST")]
		public const String UnityAdsRequestMethodPost = "POST";
		/// <summary>
		/// The reward item's own key is "key", not "itemKey". "name" is shared with
		/// UnityAdsZoneNameKey.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_REWARD_ITEMKEY_KEY")]
		public const String UnityAdsRewardItemkeyKey = "key";
		[global::Android.Runtime.Register ("UNITY_ADS_REWARD_ITEMS_KEY")]
		public const String UnityAdsRewardItemsKey = "items";
		[global::Android.Runtime.Register ("UNITY_ADS_REWARD_ITEM_KEY")]
		public const String UnityAdsRewardItemKey = "item";
		[global::Android.Runtime.Register ("UNITY_ADS_REWARD_NAME_KEY")]
		public const String UnityAdsRewardNameKey = "name";
		[global::Android.Runtime.Register ("UNITY_ADS_REWARD_PICTURE_KEY")]
		public const String UnityAdsRewardPictureKey = "picture";
		[global::Android.Runtime.Register ("UNITY_ADS_TEXTKEY_BUFFERING")]
		public const String UnityAdsTextkeyBuffering = "buffering";
		[global::Android.Runtime.Register ("UNITY_ADS_TEXTKEY_KEY")]
		public const String UnityAdsTextkeyKey = "textKey";
		[global::Android.Runtime.Register ("UNITY_ADS_TEXTKEY_LOADING")]
		public const String UnityAdsTextkeyLoading = "loading";
		[global::Android.Runtime.Register ("UNITY_ADS_TEXTKEY_VIDEOPLAYBACKERROR")]
		public const String UnityAdsTextkeyVideoplaybackerror = "videoPlaybackError";
		/// <summary>
		/// The member name says URL, but the text is "impactUrl". UnityAdsWebviewUrlKey
		/// ("webViewUrl") and UnityAdsAnalyticsUrlKey ("analyticsUrl") follow the same camel-case
		/// pattern.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_URL_KEY")]
		public const String UnityAdsUrlKey = "impactUrl";
		/// <summary>
		/// A string, not a number, so comparisons against it are text comparisons: "1310" and
		/// "01310" differ.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_VERSION")]
		public const String UnityAdsVersion = "1310";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_ACTION_KEY")]
		public const String UnityAdsWebviewApiActionKey = "action";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_ACTION_VIDEOSTARTEDPLAYING")]
		public const String UnityAdsWebviewApiActionVideostartedplaying = "video_started_playing";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_CLOSE")]
		public const String UnityAdsWebviewApiClose = "close";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_INITCOMPLETE")]
		public const String UnityAdsWebviewApiInitcomplete = "initComplete";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_LOADCOMPLETE")]
		public const String UnityAdsWebviewApiLoadcomplete = "loadComplete";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_NAVIGATETO")]
		public const String UnityAdsWebviewApiNavigateto = "navigateTo";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_OPEN")]
		public const String UnityAdsWebviewApiOpen = "open";
		/// <summary>
		/// The value is "appStore", which is not derived from the member's name.
		/// UnityAdsAnalyticsEventtypeOpenappstore uses the different text "openAppStore".
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_PLAYSTORE")]
		public const String UnityAdsWebviewApiPlaystore = "appStore";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_PLAYVIDEO")]
		public const String UnityAdsWebviewApiPlayvideo = "playVideo";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_REWARD_ITEM_KEY")]
		public const String UnityAdsWebviewApiRewardItemKey = "itemKey";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_API_ZONE_KEY")]
		public const String UnityAdsWebviewApiZoneKey = "zone";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_ADVERTISINGTRACKINGID_KEY")]
		public const String UnityAdsWebviewDataparamAdvertisingtrackingidKey = "advertisingTrackingId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_ANDROIDID_KEY")]
		public const String UnityAdsWebviewDataparamAndroididKey = "androidId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_CAMPAIGNDATA_KEY")]
		public const String UnityAdsWebviewDataparamCampaigndataKey = "campaignData";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_DEVICEID_KEY")]
		public const String UnityAdsWebviewDataparamDeviceidKey = "deviceId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_DEVICETYPE_KEY")]
		public const String UnityAdsWebviewDataparamDevicetypeKey = "deviceType";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_GAMEID_KEY")]
		public const String UnityAdsWebviewDataparamGameidKey = "gameId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_MACADDRESS_KEY")]
		public const String UnityAdsWebviewDataparamMacaddressKey = "macAddress";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_OPENUDID_KEY")]
		public const String UnityAdsWebviewDataparamOpenudidKey = "openUdid";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_PLATFORM_KEY")]
		public const String UnityAdsWebviewDataparamPlatformKey = "platform";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_RAWADVERTISINGTRACKINGID_KEY")]
		public const String UnityAdsWebviewDataparamRawadvertisingtrackingidKey = "rawAdvertisingTrackingId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_RAWANDROIDID_KEY")]
		public const String UnityAdsWebviewDataparamRawandroididKey = "rawAndroidId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_SCREENDENSITY_KEY")]
		public const String UnityAdsWebviewDataparamScreendensityKey = "screenDensity";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_SCREENSIZE_KEY")]
		public const String UnityAdsWebviewDataparamScreensizeKey = "screenSize";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_SDKVERSION_KEY")]
		public const String UnityAdsWebviewDataparamSdkversionKey = "sdkVersion";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_SDK_IS_CURRENT_KEY")]
		public const String UnityAdsWebviewDataparamSdkIsCurrentKey = "sdkIsCurrent";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_SERIALID_KEY")]
		public const String UnityAdsWebviewDataparamSerialidKey = "serialId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_SOFTWAREVERSION_KEY")]
		public const String UnityAdsWebviewDataparamSoftwareversionKey = "softwareVersion";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_TELEPHONYID_KEY")]
		public const String UnityAdsWebviewDataparamTelephonyidKey = "telephonyId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_TRACKINGENABLED_KEY")]
		public const String UnityAdsWebviewDataparamTrackingenabledKey = "trackingEnabled";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_DATAPARAM_ZONES_KEY")]
		public const String UnityAdsWebviewDataparamZonesKey = "zones";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_EVENTDATA_CAMPAIGNID_KEY")]
		public const String UnityAdsWebviewEventdataCampaignidKey = "campaignId";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_EVENTDATA_CLICKURL_KEY")]
		public const String UnityAdsWebviewEventdataClickurlKey = "clickUrl";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_EVENTDATA_REWATCH_KEY")]
		public const String UnityAdsWebviewEventdataRewatchKey = "rewatch";
		/// <summary>
		/// The three JS texts here, "setView", "handleNativeEvent" and "init", are bare function
		/// names with no prefix of their own.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_JS_CHANGE_VIEW")]
		public const String UnityAdsWebviewJsChangeView = "setView";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_JS_HANDLE_NATIVE_EVENT")]
		public const String UnityAdsWebviewJsHandleNativeEvent = "handleNativeEvent";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_JS_INIT")]
		public const String UnityAdsWebviewJsInit = "init";
		/// <summary>
		/// Ends in a dot, so appending a function name such as UnityAdsWebviewJsInit directly
		/// yields "javascript:unityads.init". The "javascript:" scheme makes the whole string a URL
		/// that a WebView runs as script.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_JS_PREFIX")]
		public const String UnityAdsWebviewJsPrefix = "javascript:unityads.";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_URL_KEY")]
		public const String UnityAdsWebviewUrlKey = "webViewUrl";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_VIEWTYPE_COMPLETED")]
		public const String UnityAdsWebviewViewtypeCompleted = "completed";
		/// <summary>
		/// "none" appears in no other constant in this class.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_VIEWTYPE_NONE")]
		public const String UnityAdsWebviewViewtypeNone = "none";
		[global::Android.Runtime.Register ("UNITY_ADS_WEBVIEW_VIEWTYPE_START")]
		public const String UnityAdsWebviewViewtypeStart = "start";
		/// <summary>
		/// Same text as UnityAdsWebviewDataparamZonesKey.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ZONES_KEY")]
		public const String UnityAdsZonesKey = "zones";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_ALLOW_CLIENT_OVERRIDES_KEY")]
		public const String UnityAdsZoneAllowClientOverridesKey = "allowClientOverrides";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_ALLOW_VIDEO_SKIP_IN_SECONDS_KEY")]
		public const String UnityAdsZoneAllowVideoSkipInSecondsKey = "allowSkipVideoInSeconds";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_DEFAULT_KEY")]
		public const String UnityAdsZoneDefaultKey = "default";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_DEFAULT_REWARD_ITEM_KEY")]
		public const String UnityAdsZoneDefaultRewardItemKey = "defaultRewardItem";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_DISABLE_BACK_BUTTON_FOR_SECONDS")]
		public const String UnityAdsZoneDisableBackButtonForSeconds = "disableBackButtonForSeconds";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_ID_KEY")]
		public const String UnityAdsZoneIdKey = "id";
		/// <summary>
		/// The value is spelled "incentivised" with an s, unlike the member name; matching must use
		/// the value's spelling.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_INCENTIVIZED_KEY")]
		public const String UnityAdsZoneIncentivizedKey = "incentivised";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_MUTE_VIDEO_SOUNDS_KEY")]
		public const String UnityAdsZoneMuteVideoSoundsKey = "muteVideoSounds";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_NAME_KEY")]
		public const String UnityAdsZoneNameKey = "name";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_NO_OFFER_SCREEN_KEY")]
		public const String UnityAdsZoneNoOfferScreenKey = "noOfferScreen";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_OPEN_ANIMATED_KEY")]
		public const String UnityAdsZoneOpenAnimatedKey = "openAnimated";
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_REWARD_ITEMS_KEY")]
		public const String UnityAdsZoneRewardItemsKey = "rewardItems";
		/// <summary>
		/// The member name and its text agree word for word here, so this key can be found by
		/// either.
		/// </summary>
		[global::Android.Runtime.Register ("UNITY_ADS_ZONE_USE_DEVICE_ORIENTATION_FOR_VIDEO_KEY")]
		public const String UnityAdsZoneUseDeviceOrientationForVideoKey = "useDeviceOrientationForVideo";
	}
}
