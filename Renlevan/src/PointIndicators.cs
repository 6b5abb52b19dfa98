/*
 * Runs a list of floating text indicators that drift from a start position along an
 * orientation-rotated offset while fading out. Add builds an indicator and starts its two phasers,
 * Update advances them and drops the fully faded ones, and Draw renders each remaining indicator
 * with an optional glow and outline through a SpriteBatch the caller has already begun.
 */
namespace Renlevan {
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using PlatformSupport;

    public class PointIndicators {

        public Vector2 _glowOrigin = Vector2.Zero;
        private List<PointIndicator> _indicatorList;
        private List<PointIndicator> _removeList;
        private GraphicsDevice _graphicsDevice;
        private SpriteBatch _spriteBatch;
        private Vector2 _positionDelta;
        private ISensorManager _sensorManager;
        private Texture2D _spriteSheet;
        private Rectangle _glowRect;

        public PointIndicators(GraphicsDevice graphicsDevice, Texture2D spriteSheet, Rectangle glowRect, SpriteBatch spriteBatch, Vector2 positionDelta) {
            _graphicsDevice = graphicsDevice;
            _spriteBatch = spriteBatch;
            _positionDelta = positionDelta;
            _indicatorList = new List<PointIndicator>();
            _removeList = new List<PointIndicator>();
            // Looked up once here; Add calls its orientation methods, so the service must be
            // registered before this object is built.
            _sensorManager = (ISensorManager)GlobalData.RenlevanGame.Services.GetService(typeof(ISensorManager));
            _spriteSheet = spriteSheet;
            _glowRect = glowRect;
            // Center of the glow region, so the glow sprite sits centered on the indicator and
            // rotates about that point.
            _glowOrigin = new Vector2(_glowRect.Width * 0.5f, _glowRect.Height * 0.5f);
        }

        /// <summary>
        /// Uses the constructor's default drift offset and a fixed duration of 1500.
        /// </summary>
        public void Add(Vector2 drawPosition, string point, SpriteFont font, float scale, Color color, Color outlineColor, Color glowColor, float glowScale) {
            Add(drawPosition, _positionDelta, point, 1500, font, scale, color, outlineColor, glowColor, glowScale);
        }

        public void Add(Vector2 drawPosition, Vector2 positionDelta, string pointString, int time, SpriteFont font, float scale, Color color, Color outlineColor, Color glowColor, float glowScale) {
            PointIndicator newPosition = new PointIndicator();
            newPosition.positionPhaser = new Phaser();
            // The offset is transformed by the orientation matrix read at this moment, so the end
            // point follows the current orientation rather than raw screen axes.
            newPosition.positionPhaser.StartVector2Phaser(time, drawPosition, drawPosition + Vector2.Transform(positionDelta, _sensorManager.GetOrientationMatrix()), Phaser.PhaseFunction.InversePower);
            newPosition.visibilityPhaser = new Phaser();
            // Visibility runs linearly from 1 to 0 over the same time; Draw fades by it and Update
            // removes the indicator when it hits zero.
            newPosition.visibilityPhaser.StartFloatPhaser(time, 1f, 0f, Phaser.PhaseFunction.Linear);
            newPosition.pointString = pointString;
            newPosition.font = font;
            newPosition.scale = scale;
            // Captured once, so a later orientation change does not turn indicators already
            // showing.
            newPosition.rotation = _sensorManager.GetDrawRotation();
            newPosition.color = color;
            newPosition.outlineColor = outlineColor;
            // Half the measured text size, which centers the string on its position.
            newPosition.origin = font.MeasureString(pointString) * 0.5f;
            newPosition.glowColor = glowColor;
            newPosition.glowScale = new Vector2(glowScale);
            _indicatorList.Add(newPosition);
        }

        public void Update(GameTime gameTime) {
            // Removal happens in a second pass so the indexed loop never shifts items while
            // walking the list.
            _removeList.Clear();
            for (int i = 0; i < _indicatorList.Count; i++) {
                _indicatorList[i].positionPhaser.Update(gameTime);
                _indicatorList[i].visibilityPhaser.Update(gameTime);
                // Exact comparison: an indicator stays until its phaser reports exactly zero.
                if (_indicatorList[i].visibilityPhaser.CurrentFloat == 0f) {
                    _removeList.Add(_indicatorList[i]);
                }
            }
            for (int i = 0; i < _removeList.Count; i++) {
                _indicatorList.Remove(_removeList[i]);
            }
        }

        public void Draw() {
            for (int i = 0; i < _indicatorList.Count; i++) {
                PointIndicator pointIndicator = _indicatorList[i];
                // Text grows as it fades: visibility 0.4 gives 0.5 - 0.2 = 0.3 extra, so a scale
                // of 1 is drawn at 1.3.
                float extraScale = 0.5f - (pointIndicator.visibilityPhaser.CurrentFloat * 0.5f);
                float drawScale = pointIndicator.scale + extraScale;
                // A glowScale argument of 0 yields a zero vector here and skips the glow sprite.
                if (pointIndicator.glowScale != Vector2.Zero) {
                    _spriteBatch.Draw(_spriteSheet, pointIndicator.positionPhaser.CurrentVector2, _glowRect, (pointIndicator.glowColor * pointIndicator.visibilityPhaser.CurrentFloat), pointIndicator.rotation, _glowOrigin, pointIndicator.glowScale * drawScale, SpriteEffects.None, 0.4f);
                }
                // A transparent outline color disables the outline; otherwise two copies offset
                // one pixel diagonally each way are drawn first.
                if (pointIndicator.outlineColor != Color.Transparent) {
                    _spriteBatch.DrawString(pointIndicator.font, pointIndicator.pointString, pointIndicator.positionPhaser.CurrentVector2 + Vector2.One, (pointIndicator.outlineColor * pointIndicator.visibilityPhaser.CurrentFloat), pointIndicator.rotation, pointIndicator.origin, drawScale, SpriteEffects.None, 0.5f);
                    _spriteBatch.DrawString(pointIndicator.font, pointIndicator.pointString, pointIndicator.positionPhaser.CurrentVector2 - Vector2.One, (pointIndicator.outlineColor * pointIndicator.visibilityPhaser.CurrentFloat), pointIndicator.rotation, pointIndicator.origin, drawScale, SpriteEffects.None, 0.5f);
                }
                _spriteBatch.DrawString(pointIndicator.font, pointIndicator.pointString, pointIndicator.positionPhaser.CurrentVector2, (pointIndicator.color * pointIndicator.visibilityPhaser.CurrentFloat), pointIndicator.rotation, pointIndicator.origin, drawScale, SpriteEffects.None, 0.5f);
            }
        }

    }

}
