// Stands in for Xamarin.Android's Java binding runtime (Mono.Android: Android.Runtime). There is no JVM
// here: the marker types and attributes the generated bindings use, without a Java side behind them.
using System;

namespace Android.Runtime
{
	/// <summary>A managed object that wraps a Java instance.</summary>
	public interface IJavaObject : IDisposable
	{
	}

	/// <summary>Who owns a JNI reference handed to a wrapper.</summary>
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}

	/// <summary>Names the Java type or member a managed declaration binds to.</summary>
	[AttributeUsage (AttributeTargets.All, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name)
		{
			Name = name;
		}

		public RegisterAttribute (string name, string signature, string connector)
			: this (name)
		{
			Signature = signature;
			Connector = connector;
		}

		public string Name { get; private set; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public static class Extensions
	{
		/// <summary>Java's checked cast; without a JVM the managed peer already has its Java type.</summary>
		public static TResult JavaCast<TResult> (this IJavaObject instance)
			where TResult : class, IJavaObject
		{
			return (TResult) instance;
		}
	}
}
