// Stands in for Android's android.hardware sensors (Mono.Android). The desktop has no accelerometer:
// the sensor manager finds no sensor of the type asked for, so it takes no listener and sends nothing.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware
{
    public enum SensorType
    {
        Accelerometer = 1,
    }

    public enum SensorDelay
    {
        Ui = 2,
    }

    public enum SensorStatus
    {
        Unreliable = 0,
    }

    public class Sensor : Java.Lang.Object
    {
    }

    public class SensorEvent : Java.Lang.Object
    {
        public IList<float> Values { get; private set; }
    }

    public interface ISensorEventListener : IJavaObject
    {
        void OnAccuracyChanged (Sensor sensor, SensorStatus accuracy);
        void OnSensorChanged (SensorEvent e);
    }

    public class SensorManager : Java.Lang.Object
    {
        /// <summary>The default sensor of a type; null, as the device has none.</summary>
        public Sensor GetDefaultSensor (SensorType type)
        {
            return null;
        }

        /// <summary>Answers false when there is no sensor to listen to; with none, nothing is ever sent.</summary>
        public bool RegisterListener (ISensorEventListener listener, Sensor sensor, SensorDelay rate)
        {
            return sensor != null;
        }

        public void UnregisterListener (ISensorEventListener listener)
        {
        }
    }
}
