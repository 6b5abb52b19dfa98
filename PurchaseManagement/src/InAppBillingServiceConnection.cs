using System;
using Android.App;
using Android.Content;
using Android.OS;
using Com.Android.Vending.Billing;

namespace PurchaseManagement
{
    /// <summary>
    /// Connection to Google Play's billing service: once bound, Service is the service's interface and the
    /// callback is told true; when the service goes away, Service is null and the callback is told false.
    /// </summary>
    public class InAppBillingServiceConnection : Java.Lang.Object, IServiceConnection
    {
        private Action<bool> _onConnected;

        public InAppBillingServiceConnection(Activity activity, Action<bool> onConnected)
        {
            _onConnected = onConnected;
        }

        public IInAppBillingService Service { get; private set; }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            Service = new IInAppBillingServiceInvoker(service);
            _onConnected(true);
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            Service = null;
            _onConnected(false);
        }
    }
}
