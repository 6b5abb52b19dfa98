/*
 * Five precision levels with explicit values, so a higher level compares numerically greater.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Renlevan
{
    public enum PrecisionSettings
    {
        VeryLow = 0,
        Low = 1,
        Normal = 2,
        High = 3,
        VeryHigh = 4
    }
}
