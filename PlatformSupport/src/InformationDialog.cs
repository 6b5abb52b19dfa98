/*
 * Shows at most one Android alert with a title, message and single neutral button, on the Activity
 * held in GlobalData.Context. The static builder reference doubles as the is-showing flag: calls
 * made while it is set do nothing. The button handler or a cancellation resets it, and after that
 * another dialog can be shown.
 */
using System;
using Android.App;
using Android.Content;

namespace PlatformSupport
{
    public static class InformationDialog
    {
        private static AlertDialog.Builder _informationDialogInstance;

        /// <summary>
        /// Shows the dialog with no callback for its button.
        /// </summary>
        public static void ShowDialog(string title, string text, string buttonText)
        {
            ShowDialog(title, text, buttonText, null);
        }

        public static void ShowDialog(string title, string text, string buttonText, EventHandler<EventArgs> dialogCallback)
        {
            // A call while a dialog is open returns here without replacing its text or its
            // callback.
            if (_informationDialogInstance == null)
            {
                Activity activity = (Activity)GlobalData.Context;

                _informationDialogInstance = new AlertDialog.Builder(activity);

                _informationDialogInstance.SetTitle(title);
                _informationDialogInstance.SetMessage(text);

                _informationDialogInstance.SetNeutralButton(buttonText, delegate(object senderAlert, DialogClickEventArgs args)
                {
                    if (dialogCallback != null)
                    {
                        // The callback receives a null sender and null event args.
                        dialogCallback(null, null);
                    }
                    // The flag clears from the button, or when the dialog is cancelled by back or
                    // outside touch.
                    _informationDialogInstance = null;
                });

                _informationDialogInstance.SetCancelable(true);

                _informationDialogInstance.Show().CancelEvent += delegate { _informationDialogInstance = null; };
            }
        }
    }
}
