// Stands in for Android's android.hardware sensors (Mono.Android). The desktop has no accelerometer:
// the sensor manager finds no sensor of the type asked for, keeps the listeners it is given and sends
// them nothing.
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
        readonly List<ISensorEventListener> listeners = new List<ISensorEventListener> ();

        /// <summary>The default sensor of a type; null, as the device has none.</summary>
        public Sensor GetDefaultSensor (SensorType type)
        {
            return null;
        }

        /// <summary>Registers the listener; answers false when there is no sensor to listen to.</summary>
        public bool RegisterListener (ISensorEventListener listener, Sensor sensor, SensorDelay rate)
        {
            if (!listeners.Contains (listener))
                listeners.Add (listener);
            return sensor != null;
        }

        public void UnregisterListener (ISensorEventListener listener)
        {
            listeners.Remove (listener);
        }
    }
}
