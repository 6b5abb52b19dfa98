// Stands in for Android's binder IPC (Mono.Android: android.os.IBinder, Binder, Parcel, IInterface): a call
// to a bound service is written into a Parcel and handed to the service's Binder, which answers in another.
// Here both ends live in this process, so a Parcel simply keeps the values in the order they were written.
using System;
using System.Collections.Generic;

namespace Android.OS
{
	public enum TransactionFlags
	{
		None = 0,
	}

	/// <summary>The remote end of a bound service.</summary>
	public interface IBinder
	{
		/// <summary>The first transaction code a service's own calls use.</summary>
		const int FirstCallTransaction = 1;

		bool Transact (int code, Parcel data, Parcel reply, TransactionFlags flags);
	}

	/// <summary>A service interface on top of a binder.</summary>
	public interface IInterface
	{
		IBinder AsBinder ();
	}

	/// <summary>The service's end: answers each transaction in OnTransact.</summary>
	public class Binder : Java.Lang.Object, IBinder
	{
		public bool Transact (int code, Parcel data, Parcel reply, TransactionFlags flags)
		{
			return OnTransact (code, data, reply, flags);
		}

		protected virtual bool OnTransact (int code, Parcel data, Parcel reply, TransactionFlags flags)
		{
			return false;
		}
	}

	/// <summary>A call's arguments or answer, read back in the order they were written.</summary>
	public sealed class Parcel : Java.Lang.Object
	{
		readonly List<object> values = new List<object> ();
		int readPosition;

		Parcel ()
		{
		}

		public static Parcel Obtain ()
		{
			return new Parcel ();
		}

		public void Recycle ()
		{
			values.Clear ();
			readPosition = 0;
		}

		/// <summary>Names the interface a call is meant for; the service checks it with EnforceInterface.</summary>
		public void WriteInterfaceToken (string interfaceName)
		{
			values.Add (interfaceName);
		}

		public void EnforceInterface (string interfaceName)
		{
			if (ReadString () != interfaceName)
				throw new System.Security.SecurityException ("Binder invocation to an incorrect interface");
		}

		public void WriteInt (int value)
		{
			values.Add (value);
		}

		public int ReadInt ()
		{
			return (int) values [readPosition++];
		}

		public void WriteString (string value)
		{
			values.Add (value);
		}

		public string ReadString ()
		{
			return (string) values [readPosition++];
		}

		public void WriteBundle (Bundle value)
		{
			values.Add (value);
		}

		public Bundle ReadBundle ()
		{
			return (Bundle) values [readPosition++];
		}
	}
}
