// Stands in for Xamarin.Android's JNI layer (Mono.Android: Android.Runtime.JNIEnv, JValue, JNINativeWrapper,
// JavaList, JavaDictionary). There is no JVM here: no Java class is found, so lookups and calls answer
// empty handles, false and 0, instances are created with an empty handle, and nothing is called in Java.
using System;
using System.Collections;
using Android.Runtime;

namespace Android.Runtime
{
	/// <summary>One JNI argument: a primitive or an object reference.</summary>
	public struct JValue
	{
		readonly long value;

		public JValue (bool value)
		{
			this.value = value ? 1 : 0;
		}

		public JValue (int value)
		{
			this.value = value;
		}

		public JValue (IntPtr value)
		{
			this.value = (long) value;
		}

		public JValue (IJavaObject value)
		{
			this.value = (long) JNIEnv.ToLocalJniHandle (value);
		}
	}

	public static class JNINativeWrapper
	{
		/// <summary>Wraps a managed callback for Java; with no JVM to call it, the delegate itself.</summary>
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}

	public static unsafe class JNIEnv
	{
		// Classes, fields and method IDs: Java has none of them here.
		public static IntPtr FindClass (string classname)
		{
			// Xamarin.Android's FindClass throws when Java has no such class; this stub returns a
			// zero handle.
			return IntPtr.Zero;
		}

		public static IntPtr FindClass (string className, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (className);
			return cachedJniClassHandle;
		}

		public static IntPtr GetObjectClass (IntPtr jobject)
		{
			return IntPtr.Zero;
		}

		public static string GetClassNameFromInstance (IntPtr jobject)
		{
			return null;
		}

		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz)
		{
			return false;
		}

		public static IntPtr GetMethodID (IntPtr kls, string name, string signature)
		{
			// Xamarin.Android throws when Java lacks the method; here every lookup gives a zero
			// ID.
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature)
		{
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature)
		{
			return IntPtr.Zero;
		}

		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID)
		{
			return IntPtr.Zero;
		}

		public static int GetStaticIntField (IntPtr jclass, IntPtr jfieldID)
		{
			return 0;
		}

		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, IntPtr val)
		{
		}

		public static void SetStaticField (IntPtr jclass, IntPtr jfieldID, int val)
		{
		}

		// References and strings.
		public static IntPtr NewGlobalRef (IntPtr jobject)
		{
			// Xamarin.Android makes a new global reference; this stub returns the handle it was
			// given, and DeleteGlobalRef frees nothing.
			return jobject;
		}

		public static void DeleteGlobalRef (IntPtr jobject)
		{
		}

		public static void DeleteLocalRef (IntPtr jobject)
		{
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			Java.Lang.Object peer = value as Java.Lang.Object;
			return peer == null ? IntPtr.Zero : peer.Handle;
		}

		public static IntPtr NewString (string text)
		{
			return IntPtr.Zero;
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			// Xamarin.Android reads the Java string and gives null only for a zero handle; here
			// every handle gives null.
			return null;
		}

		// Instances: the Java object is never made, so the wrapper keeps an empty handle.
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue[] args)
		{
			return IntPtr.Zero;
		}

		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue[] args)
		{
			return IntPtr.Zero;
		}

		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue[] args)
		{
			return IntPtr.Zero;
		}

		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] args)
		{
		}

		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue[] args)
		{
		}

		// Method calls.
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
		}

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms)
		{
		}

		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
		}

		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
		}

		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
		}

		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
		}

		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return false;
		}

		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return false;
		}

		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return false;
		}

		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static int CallStaticIntMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return 0;
		}

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms)
		{
			return IntPtr.Zero;
		}

		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return IntPtr.Zero;
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms)
		{
			return IntPtr.Zero;
		}

		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms)
		{
			return IntPtr.Zero;
		}
	}

	/// <summary>java.util.List conversions; no Java list exists here.</summary>
	public class JavaList
	{
		public static IList FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			// Xamarin.Android wraps a nonzero handle in a JavaList and gives null only for a zero
			// handle; this stub always gives null.
			return null;
		}

		public static IntPtr ToLocalJniHandle (IList items)
		{
			return IntPtr.Zero;
		}
	}

	/// <summary>java.util.Map conversions; no Java map exists here.</summary>
	public class JavaDictionary
	{
		public static IDictionary FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			return null;
		}

		public static IntPtr ToLocalJniHandle (IDictionary dictionary)
		{
			return IntPtr.Zero;
		}
	}
}
