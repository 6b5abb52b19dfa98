// Stands in for Android's android.view types (Mono.Android): View, the window manager and its display.
// The device's display is the game's window: its metrics are the window's size.
using Android.Content;
using Android.Util;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Android.Views
{
    public enum SurfaceOrientation
    {
        Rotation0 = 0,
        Rotation90 = 1,
        Rotation180 = 2,
        Rotation270 = 3,
    }

    public class View : Java.Lang.Object
    {
        public View (Context context)
        {
        }

        public virtual int Id { get; set; }
    }

    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        readonly Display display = new Display ();

        public Display DefaultDisplay {
            get { return display; }
        }
    }

    public class Display : Java.Lang.Object
    {
        /// <summary>The window does not turn with the device.</summary>
        public SurfaceOrientation Rotation {
            get { return SurfaceOrientation.Rotation0; }
        }

        /// <summary>
        /// Fills in the window's size: the window's client area once the game's device exists, before that
        /// the size it is to have (the screen when the game goes full screen, else the preferred back buffer).
        /// </summary>
        public void GetMetrics (DisplayMetrics outMetrics)
        {
            Game game = Microsoft.Xna.Framework.AndroidGameActivity.CurrentGame;
            GraphicsDeviceManager graphics = game == null ? null : game.Services.GetService (typeof (IGraphicsDeviceManager)) as GraphicsDeviceManager;
            Rectangle size;
            if (graphics == null || graphics.GraphicsDevice != null)
                size = game == null ? Rectangle.Empty : game.Window.ClientBounds;
            else if (graphics.IsFullScreen)
                size = new Rectangle (0, 0, GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width, GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height);
            else
                size = new Rectangle (0, 0, graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight);
            outMetrics.WidthPixels = size.Width;
            outMetrics.HeightPixels = size.Height;
        }
    }
}
