// Stands in for the GarriBex ad SDK's entry class com.garribex.sdk.GarriBex (the SDK's own setup calls, outside
// the generated binding in 005). No ad network is reached here, so the setup has nothing to do.
namespace Com.Garribex.Sdk
{
	public static class GarriBex
	{
		/// <summary>Starts the SDK for the app with the given application id.</summary>
		public static void Initialize (global::Android.Content.Context context, string appId)
		{
		}

		/// <summary>Ties later ad requests to the player's account.</summary>
		public static void SetUserAccountId (string userAccountId)
		{
		}
	}
}
