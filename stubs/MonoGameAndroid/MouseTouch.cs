// Stands in for the Android device's touch screen: the mouse is the finger. MonoGame's DesktopGL makes
// no touch of the mouse, so SDL's left-button and motion events go to the game window's touch panel
// (MonoGame's internal TouchPanelState.AddEvent) as they come, as Android hands on each touch event;
// a click shorter than a frame is a tap too.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework.Input.Touch;

namespace Microsoft.Xna.Framework
{
    static class MouseTouch
    {
        const int MouseMotion = 0x400, MouseButtonDown = 0x401, MouseButtonUp = 0x402;
        const int LeftButton = 1;

        delegate int EventFilter (IntPtr userdata, IntPtr sdlEvent);
        delegate void EventWatchFunction (EventFilter filter, IntPtr userdata);

        static readonly FieldInfo touchPanelField = typeof (GameWindow).GetField ("TouchPanelState", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly MethodInfo addEvent = typeof (TouchPanelState).GetMethod ("AddEvent", BindingFlags.Instance | BindingFlags.NonPublic,
            new Type[] { typeof (int), typeof (TouchLocationState), typeof (Vector2), typeof (bool) });

        // Kept here so the garbage collector leaves the delegate SDL calls.
        static EventFilter watch;
        static bool touchDown;

        /// <summary>Watches SDL's events for a new game: SDL forgets its watches when it quits with a game.</summary>
        internal static void Watch ()
        {
            if (watch == null)
                watch = OnEvent;
            SdlFunction ("SDL_DelEventWatch") (watch, IntPtr.Zero);
            SdlFunction ("SDL_AddEventWatch") (watch, IntPtr.Zero);
            touchDown = false;
        }

        /// <summary>A function of the SDL library MonoGame has loaded (its internal Sdl.NativeLibrary).</summary>
        static EventWatchFunction SdlFunction (string name)
        {
            IntPtr sdl = (IntPtr) typeof (Game).Assembly.GetType ("Sdl").GetField ("NativeLibrary").GetValue (null);
            return Marshal.GetDelegateForFunctionPointer<EventWatchFunction> (NativeLibrary.GetExport (sdl, name));
        }

        // SDL_MouseButtonEvent: type, timestamp, windowID, which, then button (byte) at 16, x at 20, y at 24;
        // SDL_MouseMotionEvent has x and y at the same places.
        static int OnEvent (IntPtr userdata, IntPtr sdlEvent)
        {
            int type = Marshal.ReadInt32 (sdlEvent);
            Game game = AndroidGameActivity.CurrentGame;
            if (game == null || (type != MouseMotion && type != MouseButtonDown && type != MouseButtonUp))
                return 1;
            Vector2 position = new Vector2 (Marshal.ReadInt32 (sdlEvent, 20), Marshal.ReadInt32 (sdlEvent, 24));
            bool left = Marshal.ReadByte (sdlEvent, 16) == LeftButton;
            if (type == MouseButtonDown && left && game.IsActive && !touchDown)
                AddTouch (game, TouchLocationState.Pressed, position);
            else if (type == MouseMotion && touchDown)
                AddTouch (game, TouchLocationState.Moved, position);
            else if (type == MouseButtonUp && left && touchDown)
                AddTouch (game, TouchLocationState.Released, position);
            return 1;
        }

        static void AddTouch (Game game, TouchLocationState state, Vector2 position)
        {
            touchDown = state != TouchLocationState.Released;
            addEvent.Invoke (touchPanelField.GetValue (game.Window), new object[] { 0, state, position, true });
        }
    }
}
