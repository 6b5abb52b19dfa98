/*
 * Draws a bar of _totalSteps equal cells from the "blank" texture, with the first _progress cells
 * in the on colour and the rest in the off colour. The cell rectangles are rebuilt in
 * CalculateDrawPosition, so that must run before Draw shows anything. IncreaseProgress starts a
 * white-to-on colour fade that Draw applies only to the newest filled cell. LoadContent must run
 * before Draw, which uses the texture.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace Renlevan {
	internal class UIProgressBar : UIContent {
		private int _totalSteps;
		private int _progress;
		private Texture2D _blankTexture;

		private List<Rectangle> _rectList;

		private Phaser _colorPhaser;

		private Color _onColor = Color.White;
		private Color _offColor = Color.Black;

		public UIProgressBar(ContentManager contentManager, int totalSteps, int progress, Vector2 size, Color offColor, Color onColor)
			: base(contentManager) {
			_drawSize = size;
			_totalSteps = totalSteps;
			_progress = progress;
			_offColor = offColor;
			_onColor = onColor;

			_rectList = new List<Rectangle>();
			_colorPhaser = new Phaser();
			// A fade from off to off, so Draw has a phaser to query before any progress step.
			_colorPhaser.StartColorPhaser(0, offColor, offColor, Phaser.PhaseFunction.InversePower);
		}

		public override void LoadContent() {
			base.LoadContent();
			_blankTexture = _contentManager.Load<Texture2D> ("blank");
		}

		public bool IncreaseProgress() {
			bool progressIncreased = false;
			if (_progress < _totalSteps) {
				progressIncreased = true;
				_progress++;
				_colorPhaser.StartColorPhaser(750, 1000, Color.White, _onColor, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, null);
			}
			return progressIncreased;
		}

		/// <summary>
		/// Values of 0 or below, or above the step count, are rejected with false; no fade is
		/// started.
		/// </summary>
		public bool SetProgress(int progress) {
			bool progressSet = false;
			if (progress > 0 && progress <= _totalSteps) {
				progressSet = true;
				_progress = progress;
			}
			return progressSet;
		}

		public override void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild, int positionTransitionTime) {
			base.CalculateDrawPosition(parentContainer, previousChild, positionTransitionTime);

			Vector2 padding = new Vector2(0, 0);
			Vector2 betweenCells = new Vector2(4, 4);

			// Cells share the width left after the 4-pixel gaps: a 200-wide bar with 5 steps gives
			// (200 - 4*4) / 5 = 36.8, truncated to 36 in the rectangle.
			float cellWidth = (_drawSize.X - 2 * padding.X - (_totalSteps - 1) * betweenCells.X) / _totalSteps;
			float cellHeight = _drawSize.Y - 2 * padding.Y;

			float cellY = _positionInParent.Y - _drawOrigin.Y + padding.Y;

			_rectList.Clear();

			for (int i = 0; i < _totalSteps; i++) {
				float cellX = _positionInParent.X - _drawOrigin.X + padding.X + i * (cellWidth + betweenCells.X);

				_rectList.Add(new Rectangle((int)(cellX), (int)cellY,
										(int)cellWidth, (int)cellHeight));
			}
		}

		public override void Update(GameTime gameTime) {
			base.Update(gameTime);
			_colorPhaser.Update(gameTime);
		}

		public override void Draw(SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset) {
			Color drawColor = _onColor;
			base.Draw(spriteBatch, matrix, transitionAlpha, collectionOffset);
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, matrix);
			for (int i = 0; i < _rectList.Count; i++) {
				// drawColor carries over between iterations: cells before the newest filled one
				// keep the on colour, the newest uses the fade colour while it runs, and every
				// cell from index _progress on is off.
				if (i == (_progress - 1) && !_colorPhaser.IsEnded()) {
					drawColor = _colorPhaser.CurrentColor;
				}
				else if (i >= _progress) {
					drawColor = _offColor;
				}
				spriteBatch.Draw(_blankTexture, _rectList[i], drawColor);
			}
			spriteBatch.End();
		}
	}
}
