/*
 * Draws a rotating rewind sprite with a caption below it; the pair fades in on Start and fades out
 * on Stop. One phaser holds the rotation and another holds the alpha. While the alpha is zero,
 * Update and Draw do nothing else. The caption is placed by rotating a fixed offset by the sensor
 * manager's draw rotation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renlevan.Common.Localization;
using PlatformSupport;
using System.Collections.Generic;

namespace Renlevan
{
	public class RewindSpinner
	{
		private ISensorManager _sensorManager;
		
		private Phaser _graphicRotation = new Phaser();
		private Phaser _drawAlpha = new Phaser();
		public float DrawAlpha
		{
			get { return _drawAlpha.CurrentFloat; }
		}

		private SpriteFont _font;
		private Texture2D _spriteSheet;
		private Rectangle _graphicRect;
		private Vector2 _graphicOrigin; //Origin within the graphic for rotation
		private string _rewindText = Localization.String_StopRewinding;
		private Vector2 _textOffset; //the text position relative to center
		private Vector2 _textPosition; //the text position relative to center
		private Vector2 _textOrigin; //Origin within the text for rotation

		public RewindSpinner (Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap, SpriteFont font)
		{
			_sensorManager = (ISensorManager)GlobalData.RenlevanGame.Services.GetService (typeof(ISensorManager));

			_spriteSheet = spriteSheet;
			// The Dictionary indexer throws KeyNotFoundException if the sprite map has no rewind
			// entry.
			_graphicRect = spriteMap ["rewind"];
			// Center of the sprite, used as the rotation pivot.
			_graphicOrigin = new Vector2 (_graphicRect.Width * 0.5f, _graphicRect.Height * 0.5f);

			_font = font;
			// Half the caption size, so the caption is centered on its position and rotates about
			// its middle.
			_textOrigin = _font.MeasureString (_rewindText) * 0.5f;
			// The caption sits below the sprite center by the sprite height plus 20, so a 32-high
			// sprite gives (0, 52).
			_textOffset = new Vector2 (0, _graphicOrigin.Y*2 + 20);
			_textPosition = Vector2.Transform (_textOffset, _sensorManager.GetOrientationMatrix ());

			// Alpha starts at zero, so nothing is drawn before Start.
			_drawAlpha.StartFloatPhaser (0, 0, 0, Phaser.PhaseFunction.Linear);
		}
		
		public void Start ()
		{
			// Looping rotation covering a full turn (TwoPi) with a duration of 3000, paired with a
			// fade-in over 1000.
			_graphicRotation.StartFloatPhaser (0, 3000, MathHelper.TwoPi, 0, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Loop, null);
			_drawAlpha.StartFloatPhaser (1000, 0, 1, Phaser.PhaseFunction.Linear);
		}
		
		public void Stop ()
		{
			// Fades from the current alpha rather than from 1, so stopping during the fade-in does
			// not make it jump.
			_drawAlpha.StartFloatPhaser (300, _drawAlpha.CurrentFloat, 0, Phaser.PhaseFunction.Linear);
		}
		
		public void Update (GameTime gameTime)
		{
			_drawAlpha.Update (gameTime);

			// Rotation and caption placement only advance while the spinner is visible.
			if (_drawAlpha.CurrentFloat != 0) {
				_graphicRotation.Update (gameTime);
				_textPosition = Vector2.Transform (_textOffset, Matrix.CreateRotationZ (_sensorManager.GetDrawRotation ()));
			}
		}
		
		public void Draw (SpriteBatch spriteBatch, Matrix matrix)
		{
			if (_drawAlpha.CurrentFloat != 0) {
				// Uses its own Begin/End with the caller's matrix; the sprite is drawn at
				// Vector2.Zero, so the matrix sets its screen position.
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, null, null, null, matrix);

				//Draw Sprite
				spriteBatch.Draw (_spriteSheet, //image
				                  Vector2.Zero, //position and default origin
				                  _graphicRect, //area of the image to draw given origin
				                  Color.White * _drawAlpha.CurrentFloat, //image color (and alpha)
				                  _graphicRotation.CurrentFloat, //rotation
				                  _graphicOrigin, //origin (use x = size/2 to center object)
				                  2f, //scaling
				                  SpriteEffects.None, //effects
				                  0.1f); //draw depth
				
				//Draw rewind text
				spriteBatch.DrawString (_font, _rewindText, _textPosition, 
				                        Color.White*_drawAlpha.CurrentFloat, _sensorManager.GetDrawRotation (), _textOrigin, 
				                        1f, SpriteEffects.None, 0.1f);

				spriteBatch.End();
			}
		}
	}
}
