using System;

using Android.Runtime;

namespace Com.Unity3d.Ads.Android.View {
	/// <summary>
	/// <para>Interface for listening to view events</para>
	/// </summary>
	/// <remarks>
	///  <para>Interface for listening to view events</para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/unity3d/ads/android/view/IUnityAdsViewListener", "", "Com.Unity3d.Ads.Android.View.IUnityAdsViewListenerInvoker")]
	public interface IUnityAdsViewListener : global::Android.Runtime.IJavaObject, IDisposable {

		/// <summary>
		/// The Java View argument arrives as an Android.Views.View wrapper.
		/// </summary>
		[Register ("onBackButtonClicked", "(Landroid/view/View;)V", "GetOnBackButtonClicked_Landroid_view_View_Handler:Com.Unity3d.Ads.Android.View.IUnityAdsViewListenerInvoker, UnityAdsBinding")]
		void OnBackButtonClicked (global::Android.Views.View p0);
	}
}
