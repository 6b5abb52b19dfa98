// Stands in for Android's dialogs (android.app.Dialog, AlertDialog, ProgressDialog) as the device's UI:
// the dialog's title, message and buttons are written to the console and the answer, a line of standard
// input (a button's number or name, or for a dialog with a text field the text, which takes its
// positive button), is read on a background thread so the game never waits; the click is delivered on
// the UI (game) thread. When input ends, the positive button is taken. There is no Back gesture for a
// dialog on the console, so none is cancelled.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog
    {
        string title;
        string message;

        public Dialog (Context context)
        {
        }

        public event EventHandler CancelEvent;

        internal bool IsShowing { get; private set; }

        public void SetTitle (string title)
        {
            this.title = title;
        }

        public void SetMessage (string message)
        {
            this.message = message;
        }

        /// <summary>The console has no Back gesture to cancel a dialog, so whether one may be cancelled changes nothing.</summary>
        public void SetCancelable (bool flag)
        {
        }

        public void Show ()
        {
            IsShowing = true;
            Console.WriteLine ();
            Console.WriteLine ("[dialog] " + title);
            if (!string.IsNullOrEmpty (message))
                Console.WriteLine (message);
            OnShow ();
        }

        public void Dismiss ()
        {
            IsShowing = false;
        }

        protected virtual void OnShow ()
        {
        }
    }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog (Context context)
            : base (context)
        {
        }
    }

    public class AlertDialog : Dialog
    {
        readonly SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> buttons = new SortedDictionary<int, KeyValuePair<string, EventHandler<DialogClickEventArgs>>> ();
        View view;

        protected AlertDialog (Context context)
            : base (context)
        {
        }

        public void SetButton (int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            buttons [whichButton] = new KeyValuePair<string, EventHandler<DialogClickEventArgs>> (text, handler);
        }

        public void SetView (View view)
        {
            this.view = view;
        }

        protected override void OnShow ()
        {
            // A dialog without buttons (a progress dialog) is closed by its code, not by the user.
            if (buttons.Count == 0)
                return;
            EditText field = view as EditText;
            List<int> order = new List<int> (buttons.Keys);
            if (field != null)
                Console.WriteLine ("  type the text (now \"" + field.Text + "\") and press Enter for " + buttons [Positive ()].Key);
            else
                for (int i = 0; i < order.Count; i++)
                    Console.WriteLine ("  " + (i + 1) + ") " + buttons [order [i]].Key);
            ConsoleInput.Ask (this);
        }

        /// <summary>The button taken for a text, or when input ends: positive, else neutral, else the first.</summary>
        int Positive ()
        {
            foreach (DialogButtonType which in new [] { DialogButtonType.Positive, DialogButtonType.Neutral })
                if (buttons.ContainsKey ((int) which))
                    return (int) which;
            foreach (int which in buttons.Keys)
                return which;
            return 0;
        }

        /// <summary>Applies a line read from the console (null when input has ended) on the UI thread.</summary>
        internal void Answer (string line)
        {
            if (!IsShowing)
                return;
            int which = Positive ();
            EditText field = view as EditText;
            if (field != null) {
                if (line != null)
                    field.Text = line;
            } else if (line != null) {
                List<int> order = new List<int> (buttons.Keys);
                int number;
                if (int.TryParse (line.Trim (), out number) && number >= 1 && number <= order.Count)
                    which = order [number - 1];
                else {
                    foreach (int key in order)
                        if (string.Equals (buttons [key].Key, line.Trim (), StringComparison.OrdinalIgnoreCase))
                            which = key;
                }
            }
            Dismiss ();
            EventHandler<DialogClickEventArgs> handler = buttons [which].Value;
            if (handler != null)
                handler (this, new DialogClickEventArgs (which));
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder (Context context)
            {
                dialog = new AlertDialog (context);
            }

            public Builder SetTitle (string title)
            {
                dialog.SetTitle (title);
                return this;
            }

            public Builder SetMessage (string message)
            {
                dialog.SetMessage (message);
                return this;
            }

            public Builder SetCancelable (bool cancelable)
            {
                dialog.SetCancelable (cancelable);
                return this;
            }

            public Builder SetNeutralButton (string text, EventHandler<DialogClickEventArgs> handler)
            {
                dialog.SetButton ((int) DialogButtonType.Neutral, text, handler);
                return this;
            }

            public AlertDialog Create ()
            {
                return dialog;
            }

            public AlertDialog Show ()
            {
                dialog.Show ();
                return dialog;
            }
        }
    }

    /// <summary>Reads the answers to the dialogs from standard input, one line per dialog, on its own thread.</summary>
    static class ConsoleInput
    {
        static readonly BlockingCollection<AlertDialog> waiting = new BlockingCollection<AlertDialog> ();
        static Thread reader;

        internal static void Ask (AlertDialog dialog)
        {
            lock (waiting) {
                if (reader == null) {
                    reader = new Thread (Read) { IsBackground = true, Name = "console input" };
                    reader.Start ();
                }
            }
            waiting.Add (dialog);
        }

        static void Read ()
        {
            bool ended = false;
            while (true) {
                AlertDialog dialog = waiting.Take ();
                string line = ended ? null : Console.In.ReadLine ();
                ended = line == null;
                Activity.PostToUiThread (() => dialog.Answer (line));
            }
        }
    }
}
