/*
 * Tables that convert between four grid directions and their offsets, opposites and sprite
 * rotations, all filled once by the static constructor. Each direction is a single bit: 1 up, 2
 * right, 4 down, 8 left, with y growing downward. A two-sided entry packs one direction shifted
 * left four bits with another in the low four bits, and DirToRotation and DirToHeading share that
 * index.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Renlevan
{
    /// <summary>
    /// A utility to lookup a direction based on a bitmask
    /// </summary>
    public static class DirLookup
    {
        /// <summary>
        /// Values of DirToHeading: the turn from a square's incoming side to its way out.
        /// </summary>
        public const int SNAKE_AHEAD = 0;
        public const int SNAKE_TURN_LEFT = 1;
        public const int SNAKE_TURN_RIGHT = 2;

        /// <summary>
        /// Indexed by a single-bit direction, so length 9 reaches bit 8; indices 3, 5, 6 and 7 keep
        /// their default zero.
        /// </summary>
        public static Point[] DirToPoint = new Point[9];
        public static int[] DirToInverse = new int[9];
        /// <summary>
        /// Length 137 fits the largest packed index, (8 &lt;&lt; 4) | 8 = 136.
        /// </summary>
        public static float[] DirToRotation = new float[137];
        public static int[] DirToHeading = new int[137];
        /// <summary>
        /// Reverse of DirToPoint for its five entries; indexing with any other offset, such as a
        /// diagonal, throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<Point, int> PointToDir;

        static DirLookup()
        {
            PointToDir = new Dictionary<Point, int>()
            {
                {new Point(0, 0), 0},
                {new Point(0, -1), 1},
                {new Point(1, 0), 2},
                {new Point(0, 1), 4},
                {new Point(-1, 0), 8}
            };

            DirToPoint[0] = new Point(0, 0);
            DirToPoint[1] = new Point(0, -1);
            DirToPoint[2] = new Point(1, 0);
            DirToPoint[4] = new Point(0, 1);
            DirToPoint[8] = new Point(-1, 0);

            DirToInverse[0] = 0;
            DirToInverse[1] = 4;
            DirToInverse[2] = 8;
            DirToInverse[4] = 1;
            DirToInverse[8] = 2;


            DirToRotation[0] = 0f;
            DirToRotation[1] = 0f;
            DirToRotation[2] = MathHelper.ToRadians(90.0f);
            DirToRotation[4] = MathHelper.ToRadians(180.0f);
            DirToRotation[8] = MathHelper.ToRadians(270.0f);

            // In every packed entry the rotation follows the low-nibble direction alone, e.g. 130
            // = (8 << 4) | 2 takes the 90 degrees of direction 2.
            DirToRotation[65] = 0f;
            DirToRotation[130] = MathHelper.ToRadians(90.0f);
            DirToRotation[20] = MathHelper.ToRadians(180.0f);
            DirToRotation[40] = MathHelper.ToRadians(270.0f);

            DirToRotation[33] = 0f; // y
            DirToRotation[66] = MathHelper.ToRadians(90.0f);
            DirToRotation[132] = MathHelper.ToRadians(180.0f);
            DirToRotation[24] = MathHelper.ToRadians(270.0f);

            DirToRotation[129] = 0f; // x
            DirToRotation[18] = MathHelper.ToRadians(90.0f);
            DirToRotation[36] = MathHelper.ToRadians(180.0f);
            DirToRotation[72] = MathHelper.ToRadians(270.0f);

            // 0 - ahead (SNAKE_AHEAD)
            // 1 - left turn (SNAKE_TURN_LEFT)
            // 2 - right turn (SNAKE_TURN_RIGHT)
            DirToHeading[0] = 0;
            DirToHeading[1] = 0;
            DirToHeading[2] = 0;
            DirToHeading[4] = 0;
            DirToHeading[8] = 0;
            // Straight pairs have the inverse of the low nibble in the high nibble, e.g. 65 = (4
            // << 4) | 1. For left turns the high nibble is the low bit shifted one place left with
            // 8 wrapping to 1, e.g. 33 = (2 << 4) | 1. For right turns it is shifted one place
            // right with 1 wrapping to 8, e.g. 129.
            DirToHeading[65] = 0;
            DirToHeading[130] = 0;
            DirToHeading[20] = 0;
            DirToHeading[40] = 0;
            DirToHeading[33] = 1;
            DirToHeading[66] = 1;
            DirToHeading[132] = 1;
            DirToHeading[24] = 1;
            DirToHeading[129] = 2;
            DirToHeading[18] = 2;
            DirToHeading[36] = 2;
            DirToHeading[72] = 2;
        }
    }
}
