// Stands in for Xamarin.Android's Android.Runtime.AndroidEnvironment and ResourceIdManager (Mono.Android):
// the hook for exceptions thrown through Java code (there is none here, so it is never raised) and the
// update of resource ids (which are fixed here).
using System;

namespace Android.Runtime
{
    public class RaiseThrowableEventArgs : EventArgs
    {
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
    }

    public static class ResourceIdManager
    {
        public static void UpdateIdValues ()
        {
        }
    }
}
