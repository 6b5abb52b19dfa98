// Stands in for Xamarin.Android's Java.Lang base types (Mono.Android). There is no JVM here: an object
// keeps the handle it is given, and handles are mapped back to their managed peers.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>Base of every bound Java class: the managed peer of a Java instance.</summary>
	public class Object : IJavaObject
	{
		static readonly Dictionary<IntPtr, WeakReference<IJavaObject>> peers = new Dictionary<IntPtr, WeakReference<IJavaObject>> ();

		public Object ()
		{
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle { get; private set; }

		protected virtual IntPtr ThresholdClass {
			get { return IntPtr.Zero; }
		}

		protected virtual Type ThresholdType {
			get { return typeof (Object); }
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			lock (peers) {
				if (Handle != IntPtr.Zero)
					peers.Remove (Handle);
				Handle = value;
				if (value != IntPtr.Zero)
					peers [value] = new WeakReference<IJavaObject> (this);
			}
		}

		/// <summary>The managed peer registered for a handle; null for an empty or unknown handle.</summary>
		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			IJavaObject peer = null;
			lock (peers) {
				WeakReference<IJavaObject> reference;
				if (handle != IntPtr.Zero && peers.TryGetValue (handle, out reference))
					reference.TryGetTarget (out peer);
			}
			return (T) peer;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		public void Dispose ()
		{
			Dispose (true);
			SetHandle (IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
		}

		protected virtual void Dispose (bool disposing)
		{
		}
	}

	/// <summary>java.lang.Throwable: a Java exception seen from managed code.</summary>
	public class Throwable : Exception, IJavaObject
	{
		public void Dispose ()
		{
		}
	}

	/// <summary>java.lang.Number.</summary>
	public abstract class Number : Object
	{
		public abstract int IntValue ();
	}

	/// <summary>java.lang.Boolean.</summary>
	public sealed class Boolean : Object
	{
	}
}
