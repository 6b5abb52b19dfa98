/*
 * Global layout and physics constants: a 720x1080 portrait native view, its bounds centred on the
 * origin, and a scale of 30 native units per physics unit with its inverse.
 */
namespace Renlevan
{
	using Microsoft.Xna.Framework;

    public static class Constants
    {
        // Size needed for sprite batching camera matrix...
		public static int nativeViewWidth = 720;
		public static int nativeViewHeight = 1080;


        /// <summary>
        /// Static initializers run in textual order, so this rectangle is built from the width and
        /// height above: (-360, -540, 720, 1080). Changing those fields later does not update it.
        /// </summary>
        static public Rectangle nativeViewBounds = new Rectangle(nativeViewWidth / -2, nativeViewHeight / -2, nativeViewWidth, nativeViewHeight);

        public static float physicsUnitsToNativeUnitsScale = 30f;
        /// <summary>
        /// Derived once when the class loads. With 30, one native unit is 1/30 of a physics unit.
        /// </summary>
        public static float nativeUnitsToPhysicsUnitsScale = 1f / physicsUnitsToNativeUnitsScale;
    }
}
