// Stands in for Android's android.os.Build (device identity) and android.os.Vibrator: the device here
// is the desktop machine, which has no vibrator.
using System;
using System.Runtime.InteropServices;

namespace Android.OS
{
    public static class Build
    {
        /// <summary>The consumer-visible brand; the desktop names its operating system.</summary>
        public static string Brand {
            get { return RuntimeInformation.OSDescription; }
        }

        /// <summary>The device name; the desktop names its machine.</summary>
        public static string Device {
            get { return Environment.MachineName; }
        }
    }

    public abstract class Vibrator : Java.Lang.Object
    {
        public abstract bool HasVibrator { get; }

        public virtual void Vibrate (long milliseconds)
        {
        }
    }

    sealed class DeviceVibrator : Vibrator
    {
        public override bool HasVibrator {
            get { return false; }
        }
    }
}
