/*
 * Draws a small animated diagram of the selected snake control scheme: a base sprite plus a list
 * of rotated sprites, all cut from one sprite sheet. SetControlSchemeGraphics fills the draw list
 * from the scheme and the current frame. Update counts down 3000 ms and then flips the frame and
 * rebuilds the list. PreDraw renders the base and then the list in its own SpriteBatch pass. The
 * scheme, frame and timer fields are the state these three steps share.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan
{
	internal class UIControlInfoGraphic : UIContainer
	{
		/// <summary>
		/// Holds one sprite placement: the source rectangle in the sheet, where its centre goes,
		/// and its rotation in radians.
		/// </summary>
		private struct DrawData
		{
			public Rectangle Rect;
			public Vector2 Pos;
			public float Rot;
			public Vector2 Origin;
			
			public DrawData(Rectangle rect, Vector2 pos, float rot)
			{
				Rect = rect;
				Pos = pos;
				Rot = rot;
				// The origin is the rectangle's centre, so Pos is where the sprite's centre lands
				// and Rot turns the sprite in place; a 40x20 rectangle gives origin (20, 10).
				Origin = new Vector2(rect.Width * 0.5f, rect.Height * 0.5f);
			}
		}
		
		/// <summary>
		/// Either 0 or 1; selects which of the two poses the two-frame schemes show.
		/// </summary>
		private int _frame = 0;
		private int _frameTime = 3000;
		
		private SnakeController.Scheme _currentControlScheme;
		
		private Texture2D _spriteSheet;
		/// <summary>
		/// Looked up with the Dictionary indexer, so any missing key throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, Rectangle> _spriteMap;
		
		private Rectangle _base;
		
		private List<DrawData> _drawList;
		
		public UIControlInfoGraphic(ContentManager contentManager, Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap)
		: base(contentManager)
		{
			_spriteSheet = spriteSheet;
			_spriteMap = spriteMap;
			
			_base = _spriteMap["control_info_base"];
			// The control takes the base sprite's pixel size, and the draw positions below are in
			// that same space.
			SetSize(new Vector2(_base.Width, _base.Height));
			
			_drawList = new List<DrawData>();
		}
		
		/// <summary>
		/// Rebuilds the draw list from scratch for the given scheme and the current _frame, and
		/// restarts the 3000 ms timer. Calling it directly keeps the frame but restarts the
		/// countdown.
		/// </summary>
		public void SetControlSchemeGraphics(SnakeController.Scheme controlScheme)
		{
			_frameTime = 3000;
			
			_drawList.Clear();
			
			_currentControlScheme = controlScheme;
			
			// There is no default case, so a scheme not listed leaves the list empty and only the
			// base sprite is drawn.
			switch(controlScheme)
			{
				case SnakeController.Scheme.TapSnakeHead:
				if(_frame == 0)
				{
					_drawList.Add(new DrawData(_spriteMap["control_info_line_v"], new Vector2(220f, 100f), 0f));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(197f, 100f), MathHelper.ToRadians(270)));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(243f, 100f), MathHelper.ToRadians(90)));
				}
				else
				{
					_drawList.Add(new DrawData(_spriteMap["control_info_snake_h"], new Vector2(238f, 40f), 0f));
					_drawList.Add(new DrawData(_spriteMap["control_info_line_h"], new Vector2(150f, 40f), 0f));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(150f, 17f), MathHelper.ToRadians(0)));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(150f, 63f), MathHelper.ToRadians(180)));
				}
				break;
				
				// The swipe, small D-pad, two-button and corner layouts ignore _frame, so each
				// flip rebuilds the same list for them.
				case SnakeController.Scheme.Swipe:
				_drawList.Add(new DrawData(_spriteMap["control_info_swipe"], new Vector2(150, 70), 0f));
				_drawList.Add(new DrawData(_spriteMap["control_info_swipe"], new Vector2(182, 100), MathHelper.ToRadians(90)));
				_drawList.Add(new DrawData(_spriteMap["control_info_swipe"], new Vector2(150, 132), MathHelper.ToRadians(180)));
				_drawList.Add(new DrawData(_spriteMap["control_info_swipe"], new Vector2(120, 100), MathHelper.ToRadians(270)));
				break;
				
				case SnakeController.Scheme.TapSmallDPad:
				_drawList.Add(new DrawData(_spriteMap["control_info_button_1"], new Vector2(242, 70), 0f));
				_drawList.Add(new DrawData(_spriteMap["control_info_button_1"], new Vector2(272, 101), MathHelper.ToRadians(90)));
				_drawList.Add(new DrawData(_spriteMap["control_info_button_1"], new Vector2(242, 130), MathHelper.ToRadians(180)));
				_drawList.Add(new DrawData(_spriteMap["control_info_button_1"], new Vector2(212, 101), MathHelper.ToRadians(270)));
				break;
				
				case SnakeController.Scheme.Tap2Button:
				// The two buttons sit at (268, 32) and (32, 168), point-symmetric about (150,
				// 100), and the second is turned 180 degrees.
				_drawList.Add(new DrawData(_spriteMap["control_info_button_2"], new Vector2(268, 32), 0f));
				_drawList.Add(new DrawData(_spriteMap["control_info_button_2"], new Vector2(32, 168), MathHelper.ToRadians(180)));
				break;
				
				case SnakeController.Scheme.TapTurn:
				{
					if(_frame == 0)
					{
						_drawList.Add(new DrawData(_spriteMap["control_info_line_v"], new Vector2(150, 100), 0f));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_tr"], new Vector2(268, 100), MathHelper.ToRadians(0)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_tl"], new Vector2(32, 100), MathHelper.ToRadians(0)));
					}
					else
					{
						_drawList.Add(new DrawData(_spriteMap["control_info_snake_h"], new Vector2(238, 40), 0f));
						_drawList.Add(new DrawData(_spriteMap["control_info_line_v"], new Vector2(150, 100), 0f));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_tr"], new Vector2(268, 100), MathHelper.ToRadians(90)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_tl"], new Vector2(32, 100), MathHelper.ToRadians(90)));
					}
				} break;
				
				case SnakeController.Scheme.TapCorners:
				{
					_drawList.Add(new DrawData(_spriteMap["control_info_line_d"], new Vector2(150, 100), MathHelper.ToRadians(34)));
					// 146 is 180 minus 34, so the two diagonal lines mirror each other across the
					// vertical through (150, 100) and form an X.
					_drawList.Add(new DrawData(_spriteMap["control_info_line_d"], new Vector2(150, 100), MathHelper.ToRadians(146)));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(150f, 32f), MathHelper.ToRadians(0)));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(268f, 100), MathHelper.ToRadians(90)));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(150, 168), MathHelper.ToRadians(180)));
					_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(32, 100), MathHelper.ToRadians(270)));
				} break;
				
				// These stacked case labels share one layout: both lines always cross at (150,
				// 100), and the guides then differ by frame.
				case SnakeController.Scheme.TapCenter:
				case SnakeController.Scheme.TapScreenDPad:
				case SnakeController.Scheme.TapSmall8Pad:
				{
					_drawList.Add(new DrawData(_spriteMap["control_info_line_v"], new Vector2(150, 100), 0f));
					_drawList.Add(new DrawData(_spriteMap["control_info_line_h"], new Vector2(150, 100), 0f));
					
					if(_frame == 0)
					{
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(75, 50), MathHelper.ToRadians(270)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(225, 50), MathHelper.ToRadians(90)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(225, 150), MathHelper.ToRadians(90)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(75, 150), MathHelper.ToRadians(270)));
					}
					else
					{
						_drawList.Add(new DrawData(_spriteMap["control_info_snake_h"], new Vector2(238, 40), 0f));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(75, 50), MathHelper.ToRadians(0)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(225, 50), MathHelper.ToRadians(0)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(225, 150), MathHelper.ToRadians(180)));
						_drawList.Add(new DrawData(_spriteMap["control_info_guide_1"], new Vector2(75, 150), MathHelper.ToRadians(180)));
					}
				} break;
			}
		}
		
		public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);
			
			// "Directional input buttons" are flipping between two frames:
			
			_frameTime -= gameTime.ElapsedGameTime.Milliseconds;
			
			// The flip happens only once the countdown drops below zero. SetControlSchemeGraphics
			// resets the timer to 3000, so with 16 ms ticks the frame flips on the 188th update.
			if(_frameTime < 0)
			{
				_frame = 1 - _frame;
				SetControlSchemeGraphics(_currentControlScheme);
			}
		}
		
		public override void PreDraw(SpriteBatch spriteBatch, float transitionAlpha, Vector2 collectionOffset)
		{
			base.PreDraw(spriteBatch, transitionAlpha, Vector2.Zero);
			
			// Opens its own batch, so this must be called while the caller's SpriteBatch is not
			// already begun, or Begin throws.
			spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			
			// With Deferred sorting the 0.5 layer depth has no effect and sprites draw in call
			// order, so the base lies under the list. Both alphas multiply the colour: 0.5 and 0.8
			// give 0.4.
			spriteBatch.Draw(_spriteSheet, Vector2.Zero + collectionOffset, _base,
				Color.White * transitionAlpha * _effectAlpha, 0f, Vector2.Zero, _effectScale,
				SpriteEffects.None, 0.5f);
			
			for(int i = 0; i < _drawList.Count; i++)
			{
				// Each sprite is placed at its centre plus collectionOffset and scaled by
				// _effectScale about that centre, while the base scales about its top-left corner.
				spriteBatch.Draw(_spriteSheet, _drawList[i].Pos + collectionOffset, _drawList[i].Rect,
					Color.White * transitionAlpha * _effectAlpha, _drawList[i].Rot, _drawList[i].Origin, _effectScale,
					SpriteEffects.None, 0.5f);
			}
			
			spriteBatch.End();
		}
	}
}
