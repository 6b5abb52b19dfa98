/*
 * Event data for UI input: the touch gesture type and a float delta.
 */
using System;
using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan
{
    public class UIEvent : EventArgs
    {
        public GestureType Gesture;
        public float Delta;

        public UIEvent(GestureType gestureType, float delta)
        {
            Gesture = gestureType;
            Delta = delta;
        }
    }
}
