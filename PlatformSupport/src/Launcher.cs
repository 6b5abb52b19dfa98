/*
 * Opens external apps and pages through Android view and send intents, using the Activity in
 * GlobalData.Context. LaunchApp maps each LauncherAppType to a URL, usually trying an app-specific
 * URI scheme first and falling back to a web address when LaunchWebBrowser reports failure.
 * LaunchWebBrowser escapes spaces, checks that some activity can handle the URI, and only then
 * starts it. LaunchEMail builds a feedback message with device details and hands it to a mail app.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.App;

namespace PlatformSupport
{
	public enum LauncherAppType
    {
        Web = 0,
        Facebook = 1,
        Twitter = 2,
        Weibo = 3,
        Rating = 4
    }

    public static class Launcher
    {
		public static bool LaunchApp(LauncherAppType type)
        {
            bool launched = false;

            // Only the Facebook case tells the user when both attempts fail; the other fallbacks
            // fail silently, and Web and Weibo make a single attempt.
            switch (type)
            {
                case LauncherAppType.Facebook:
                {
                    if (LaunchWebBrowser("fb://profile/100000000000001") == false)
                    {
                        if (LaunchWebBrowser("http://www.facebook.com/RenlevanDesign") == false)
                        {
                            InformationDialog.ShowDialog(
                                "Not Supported", "Launching " + type + " is not supported", "OK", null);
                        }
                    }
                }
                break;

                case LauncherAppType.Twitter:
                {
                    if (LaunchWebBrowser("twitter://user?screen_name=RenlevanDesign") == false)
                    {
                        LaunchWebBrowser("http://www.twitter.com/RenlevanDesign");
                    }
                }
                break;

                case LauncherAppType.Web:
                {
                    LaunchWebBrowser("http://www.renlevandesign.example");
                }
                break;

                case LauncherAppType.Weibo:
                {
                    LaunchWebBrowser("http://www.weibo.com/renlevandesign");
                }
                break;

                case LauncherAppType.Rating:
                {
                    // The store app's market scheme is tried before the web store page, both keyed
                    // by GlobalData.GameBundleId.
                    if (LaunchWebBrowser("market://details?id=" + GlobalData.GameBundleId) == false)
                    {
                        LaunchWebBrowser("http://play.google.com/store/apps/details/id=" + GlobalData.GameBundleId);
                    }
                }
                break;

            }

            return launched;
        }

        public static bool LaunchWebBrowser(string url)
        {
            bool result = true;

            //
            // Fix URI
            //
            url = ValidateUrl(url);

            Activity activity = (Activity)GlobalData.Context;

            Android.Net.Uri uri = Android.Net.Uri.Parse(url);

            // Just make sure that we can handle the URI Scheme

            Intent viewIntent = new Intent(Intent.ActionView, uri);

			// MatchDefaultOnly finds activities that accept the view intent as a default handler;
			// an empty list means no installed app handles the scheme, so nothing is started and
			// false is returned.
			IList<ResolveInfo> activities = activity.PackageManager.QueryIntentActivities(
                viewIntent,PackageInfoFlags.MatchDefaultOnly);
			
            if (activities.Count > 0)
            {
                try
                {
                    activity.StartActivity(viewIntent);              
                }
                catch (Exception)
                {
                    // A handler existed but starting it threw, which also counts as failure.
                    result = false;
                }
            }
            else
            { 
			    result = false;
            }

            return result;
        }

        public static bool LaunchEMail(string playerId)
        {
            bool result = false;

            // A null player id is written as "unknown" in the body.
            string playerIdSafe = (playerId != null) ? playerId : "unknown";
            string gameName = "Snake Rewind";

               Microsoft.Xna.Framework.Game gameRef = GlobalData.RenlevanGame;

            string subject = "Snake Rewind feedback";
            string address = "info@renlevandesign.example";

            // The body lists bundle id, player id, version, platform and device between two
            // identical marker lines.
            string body = "--- PLEASE DO NOT DELETE ---\n";

            body += "Game     : " + GlobalData.GameBundleId + "\n";
            body += "Player Id: " + playerIdSafe + "\n";
            body += "Version  : " + GlobalData.GameVersion + "\n";
            body += "Platform : " + GlobalData.GetPlatform() + "\n";
            body += "Device   : " + GlobalData.GetDeviceName() + "\n";

            body += "--- PLEASE DO NOT DELETE ---\n";

            Activity activity = (Activity)GlobalData.Context;

            Android.Net.Uri uri = Android.Net.Uri.Parse("mailto:" + address);

            // SendTo with a mailto URI addresses the message; subject and body travel as intent
            // extras.
            Intent mailSendIntent = new Intent(Intent.ActionSendto, uri);

            mailSendIntent.PutExtra(Intent.ExtraSubject, subject);
            mailSendIntent.PutExtra(Intent.ExtraText, body);

            // Unlike LaunchWebBrowser there is no handler check; a missing mail app is caught here
            // instead.
            try
            {
                activity.StartActivity(mailSendIntent);
            }
            catch (ActivityNotFoundException)
            {
            }

            return result;
        }

		private static string ValidateUrl(string url)
        {
            // Only spaces are escaped: "a b" becomes "a%20b"; every other character passes through
            // unchanged.
            string urlClean = url.Replace(" ", "%20");

			return urlClean;
		}
    }
}
