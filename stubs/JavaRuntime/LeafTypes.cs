// Stands in for the Java and Android classes (Mono.Android) that the ad SDK bindings only pass around:
// managed peers with no Java side, and the namespace Android.Graphics.Drawables that a binding imports.
using Android.Runtime;

namespace Java.Net
{
	/// <summary>java.net.URL.</summary>
	public sealed class URL : Java.Lang.Object
	{
	}

	/// <summary>java.net.NetworkInterface.</summary>
	public sealed class NetworkInterface : Java.Lang.Object
	{
	}
}

namespace Org.Json
{
	/// <summary>org.json.JSONObject.</summary>
	public class JSONObject : Java.Lang.Object
	{
	}

	/// <summary>org.json.JSONArray.</summary>
	public class JSONArray : Java.Lang.Object
	{
	}
}

namespace Android.Graphics
{
	/// <summary>android.graphics.Bitmap.</summary>
	public sealed class Bitmap : Java.Lang.Object
	{
	}
}

namespace Android.Graphics.Drawables
{
	internal static class NamespaceAnchor
	{
	}
}

namespace Android.Media
{
	/// <summary>android.media.MediaPlayer, here only for its listener interface.</summary>
	public class MediaPlayer : Java.Lang.Object
	{
		/// <summary>MediaPlayer.OnCompletionListener.</summary>
		public interface IOnCompletionListener : IJavaObject
		{
		}
	}
}
