/*
 * Declares the managed side of a Java listener interface through which the ads web bridge reports
 * events, each carrying a JSON object payload. The Register attributes tie each member to its Java
 * name and JNI signature so that Java code can call managed implementations, and the named invoker
 * type wraps Java objects that implement the interface.
 */
using System;
using Android.Runtime;
using Com.Unity3d.Ads.Android.Webapp;
using Com.Unity3d.Ads.Android.View;
using Org.Json;

namespace Com.Unity3d.Ads.Android.Webapp
{
	[Register ("com/unity3d/ads/android/webapp/IUnityAdsWebBridgeListener", "", "Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker")]
	public interface IUnityAdsWebBridgeListener : IJavaObject, IDisposable
	{
		/// <summary>
		/// The signature (Lorg/json/JSONObject;)V means one JSONObject argument and no return
		/// value. The part after the colon names the invoker method and assembly that supply the
		/// native callback, so any rename must stay in step with the Java side.
		/// </summary>
		[Register ("onCloseAdsView", "(Lorg/json/JSONObject;)V", "GetOnCloseAdsView_Lorg_json_JSONObject_Handler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker, UnityAdsBinding")]
		void OnCloseAdsView (global::Org.Json.JSONObject p0);

		[Register ("onOpenPlayStore", "(Lorg/json/JSONObject;)V", "GetOnOpenPlayStore_Lorg_json_JSONObject_Handler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker, UnityAdsBinding")]
		void OnOpenPlayStore (global::Org.Json.JSONObject p0);

		[Register ("onPauseVideo", "(Lorg/json/JSONObject;)V", "GetOnPauseVideo_Lorg_json_JSONObject_Handler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker, UnityAdsBinding")]
		void OnPauseVideo (global::Org.Json.JSONObject p0);

		[Register ("onPlayVideo", "(Lorg/json/JSONObject;)V", "GetOnPlayVideo_Lorg_json_JSONObject_Handler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker, UnityAdsBinding")]
		void OnPlayVideo (global::Org.Json.JSONObject p0);

		[Register ("onWebAppInitComplete", "(Lorg/json/JSONObject;)V", "GetOnWebAppInitComplete_Lorg_json_JSONObject_Handler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker, UnityAdsBinding")]
		void OnWebAppInitComplete (global::Org.Json.JSONObject p0);

		[Register ("onWebAppLoadComplete", "(Lorg/json/JSONObject;)V", "GetOnWebAppLoadComplete_Lorg_json_JSONObject_Handler:Com.Unity3d.Ads.Android.Webapp.IUnityAdsWebBridgeListenerInvoker, UnityAdsBinding")]
		void OnWebAppLoadComplete (global::Org.Json.JSONObject p0);
	}
}
