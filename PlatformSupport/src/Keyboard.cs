/*
 * Asks the user for a line of text through an Android alert holding an EditText, then reports the
 * outcome to one stored handler. Show records the handler and, unless a dialog is already up,
 * builds the dialog on the UI thread. Each button or a cancellation clears IsVisible and goes
 * through SendClientEvent, which wraps the text in a KeyboardResult. OK delivers the typed text,
 * while the negative button and cancellation deliver null.
 */
using System;
using Android.Content;
using Android.Widget;
using Android.App;
using Android.Graphics;
using Android.Content.Res;
using Android.Text;
using Android.Views;
using Android.Util;

namespace PlatformSupport
{
    public class KeyboardResult : EventArgs
	{
        /// <summary>
        /// Holds the entered text, or null when the user backed out with the negative button or a
        /// cancellation.
        /// </summary>
        public string KeyboardBuffer;
	}

    public static class KeyboardInput
    {
        public static EventHandler<KeyboardResult> _clientEvent = null;

        public static bool IsVisible { get; private set; }

        // ******** PUBLIC METHODS ********

        public static void Show(
            string title, string description,
            string okText, string cancelText,
            string defaultText, bool usePasswordMode,
            EventHandler<KeyboardResult> clientEvent)
        {
            // Stored before the visibility check, so a call made while the dialog is open replaces
            // the handler that the open dialog will report to, without showing a second dialog.
            _clientEvent = clientEvent;

            if (IsVisible == false)
            {
                IsVisible = true;

                PlatformShow(title, description, okText, cancelText, defaultText, usePasswordMode);
            }
        }

        public static void SendClientEvent(string kbdBuffer)
        {
            KeyboardResult result = new KeyboardResult();
            result.KeyboardBuffer = kbdBuffer;

            // Requires a handler stored by Show; with none stored this call throws
            // NullReferenceException.
            _clientEvent(null, result);
        }

        #region Private Functions

        private static AlertDialog alert;

        private static void PlatformShow(
            string title, string description,
            string okText, string cancelText,
            string defaultText, bool usePasswordMode)
        {
            Activity activity = (Activity)GlobalData.Context;

            // Dialog and view creation is posted to the Activity's UI thread, so Show can return
            // before the dialog appears.
            activity.RunOnUiThread(

                new Action(
                () =>
                    {
                        alert = new AlertDialog.Builder(activity).Create();

                        alert.SetTitle(title);

                        alert.SetMessage(description);

                        EditText input = new EditText(activity);

                        input.Text = defaultText;

                        if (defaultText != null)
                        {
                            // Places the cursor after the default text.
                            input.SetSelection(defaultText.Length);
                        }

                        input.InputType = Android.Text.InputTypes.TextFlagCapCharacters;

                        if (usePasswordMode == true)
                        {
                            // Password mode replaces the caps-characters setting instead of adding
                            // to it.
                            input.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword;
                        }

                        alert.SetView(input);

                        alert.SetButton((int)DialogButtonType.Positive, okText, (s, ev) =>
                        {
                            IsVisible = false;
                            SendClientEvent(input.Text);
                        });

                        alert.SetButton((int)DialogButtonType.Negative, cancelText, (s, ev) =>
                            {
                                IsVisible = false;
                                SendClientEvent(null);
                            });

                        alert.CancelEvent += delegate(object sender, EventArgs args)
                        {
                            IsVisible = false;
                            SendClientEvent(null);
                        };

                        alert.Show();
                    }
                )
            );
        }

        private static void PlatformCancel(string result)
        {
            alert.Dismiss();
        }

        #endregion
    }
}
