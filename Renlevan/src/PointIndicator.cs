/*
 * Plain data for one floating point indicator: phasers driving its motion and fade, plus the text,
 * font, colors, centering origin, scale, rotation and glow settings.
 */
namespace Renlevan {

    using System;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework;

    public class PointIndicator {

        public Phaser positionPhaser;
        public Phaser visibilityPhaser;
        public String pointString;
        public SpriteFont font;
        public Color color;
        public Color outlineColor;
        public Vector2 origin;
        public float scale;
        public float rotation;
        public Vector2 glowScale;
        public Color glowColor;

    }

}
