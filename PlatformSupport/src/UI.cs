/*
 * Pairs a dialog handle with show and hide calls: ShowDialog only creates and returns a new
 * DialogInstance, displaying nothing, and HideDialog calls that instance's empty Dispose when the
 * handle is not null.
 */
using Android.Content;
using Android.Widget;
using Android.App;
using Android.Graphics;

namespace PlatformSupport
{
    public static class UI
    {
        public class DialogInstance
        {
            public DialogInstance()
            {
            }

            public void Dispose()
            {
            }
        }

        public static DialogInstance ShowDialog(string title, string text, bool showSpinner)
        {
            DialogInstance dialogInstance = new DialogInstance();
            return dialogInstance;
        }

        public static void HideDialog(UI.DialogInstance dialogInstance)
        {
            if (dialogInstance != null)
            {
                dialogInstance.Dispose();
            }
        }
    }
}
