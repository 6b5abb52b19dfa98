// Stands in for Google Play services' client library, base part (Xamarin.GooglePlayServices.Base:
// Android.Gms.Common and Android.Gms.Common.Apis): the GoogleApiClient, which connects to Play services
// on the device (Stubs.GooglePlayServices) and answers through the callbacks it was built with.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Stubs;

namespace Android.Gms.Common
{
    public static class CommonStatusCodes
    {
        public const int Success = 0;
    }

    /// <summary>Why a connection failed.</summary>
    public class ConnectionResult : Java.Lang.Object
    {
        public const int SignInRequired = 4;

        public ConnectionResult (int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; private set; }

        /// <summary>No Google sign-in screen exists on this device, so no failure can be resolved by the user.</summary>
        public bool HasResolution {
            get { return false; }
        }

        /// <summary>Starts the screen that resolves the failure; there is none (see HasResolution), so nothing starts.</summary>
        public void StartResolutionForResult (Activity activity, int requestCode)
        {
        }
    }
}

namespace Android.Gms.Common.Apis
{
    /// <summary>A Play services API a client can be built with.</summary>
    public sealed class Api : Java.Lang.Object
    {
    }

    /// <summary>An OAuth scope a client asks for.</summary>
    public sealed class Scope : Java.Lang.Object
    {
    }

    public interface IGoogleApiClient : IJavaObject
    {
        bool IsConnected { get; }
        bool IsConnecting { get; }
        void Connect ();
        void Disconnect ();
    }

    public interface IGoogleApiClientConnectionCallbacks : IJavaObject
    {
        void OnConnected (Bundle connectionHint);
        void OnConnectionSuspended (int cause);
    }

    public interface IGoogleApiClientOnConnectionFailedListener : IJavaObject
    {
        void OnConnectionFailed (ConnectionResult result);
    }

    public interface IResultCallback : IJavaObject
    {
        void OnResult (Java.Lang.Object result);
    }

    /// <summary>An answer that comes later.</summary>
    public interface IPendingResult : IJavaObject
    {
        void SetResultCallback (IResultCallback callback);
    }

    public sealed class Statuses : Java.Lang.Object
    {
        public Statuses (int statusCode)
        {
            StatusCode = statusCode;
        }

        public int StatusCode { get; private set; }
    }

    public class GoogleApiClientBuilder : Java.Lang.Object
    {
        readonly PlayServicesClient client;

        public GoogleApiClientBuilder (Context context)
        {
            client = new PlayServicesClient ();
        }

        public GoogleApiClientBuilder AddApi (Api api)
        {
            return this;
        }

        public GoogleApiClientBuilder AddScope (Scope scope)
        {
            return this;
        }

        public GoogleApiClientBuilder AddConnectionCallbacks (IGoogleApiClientConnectionCallbacks listener)
        {
            client.ConnectionCallbacks.Add (listener);
            return this;
        }

        public GoogleApiClientBuilder AddOnConnectionFailedListener (IGoogleApiClientOnConnectionFailedListener listener)
        {
            client.FailedListeners.Add (listener);
            return this;
        }

        public IGoogleApiClient Build ()
        {
            return client;
        }
    }

    /// <summary>Connects to Play services on this device: connected when an account is signed in there, else failed with SignInRequired.</summary>
    sealed class PlayServicesClient : Java.Lang.Object, IGoogleApiClient
    {
        internal readonly List<IGoogleApiClientConnectionCallbacks> ConnectionCallbacks = new List<IGoogleApiClientConnectionCallbacks> ();
        internal readonly List<IGoogleApiClientOnConnectionFailedListener> FailedListeners = new List<IGoogleApiClientOnConnectionFailedListener> ();
        volatile bool connected;
        volatile bool connecting;

        public bool IsConnected {
            get { return connected; }
        }

        public bool IsConnecting {
            get { return connecting; }
        }

        public void Connect ()
        {
            if (connected || connecting)
                return;
            connecting = true;
            GooglePlayServices.Post (() => {
                if (!connecting)
                    return;
                connecting = false;
                if (GooglePlayServices.Account != null) {
                    connected = true;
                    foreach (IGoogleApiClientConnectionCallbacks callbacks in ConnectionCallbacks)
                        callbacks.OnConnected (null);
                } else {
                    foreach (IGoogleApiClientOnConnectionFailedListener listener in FailedListeners)
                        listener.OnConnectionFailed (new ConnectionResult (ConnectionResult.SignInRequired));
                }
            });
        }

        public void Disconnect ()
        {
            connecting = false;
            connected = false;
        }

        /// <summary>Calls on an API need a connection, as with Play services.</summary>
        internal static void CheckConnected (IGoogleApiClient client)
        {
            if (!client.IsConnected)
                throw new InvalidOperationException ("GoogleApiClient is not connected yet.");
        }
    }
}
