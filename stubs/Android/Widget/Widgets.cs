// Stands in for Android's android.widget types (Mono.Android): the layout that holds the game's view
// and the text field of a dialog. Nothing is drawn: the game's window shows the game.
using Android.Content;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class RelativeLayout : View
    {
        public RelativeLayout (Context context)
            : base (context)
        {
        }

        public void AddView (View child)
        {
        }
    }

    public class EditText : View
    {
        public EditText (Context context)
            : base (context)
        {
        }

        public string Text { get; set; }

        public InputTypes InputType { get; set; }

        public void SetSelection (int index)
        {
        }
    }
}
