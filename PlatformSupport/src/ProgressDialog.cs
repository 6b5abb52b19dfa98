/*
 * Shows at most one non-cancelable Android progress dialog on the Activity in GlobalData.Context.
 * It keeps the dialog in a static field until HideDialog dismisses it and clears the field; calls
 * made while one is shown do nothing.
 */
using Android.App;
using Android.Content;

namespace PlatformSupport
{
    public static class ProgressDialog
    {
        private static Android.App.ProgressDialog _progressDialogInstance;

        /// <summary>
        /// Shows the progress dialog with no title and no text.
        /// </summary>
        public static void ShowDialog()
        {
            ShowDialog(null, null);
        }

        public static void ShowDialog(string title, string text)
        {
            if (_progressDialogInstance == null)
            {
                Activity activity = (Activity)GlobalData.Context;

                _progressDialogInstance = new Android.App.ProgressDialog(activity);

                _progressDialogInstance.SetTitle(title);
                _progressDialogInstance.SetMessage(text);
                // Not cancelable, so back presses and outside touches do not close it; only
                // HideDialog does.
                _progressDialogInstance.SetCancelable(false);

                _progressDialogInstance.Show();
            }
        }

        public static void HideDialog()
        {
            // With no dialog shown this does nothing.
            if (_progressDialogInstance != null)
            {
                _progressDialogInstance.Dismiss();
                _progressDialogInstance = null;
            }
        }
    }
}
