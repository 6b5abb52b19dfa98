/*
 * Draws one frame at a time from a sprite sheet, using a map from frame name to source rectangle.
 * The sheet and map are either loaded by base name from "Graphics/" with the prefixes
 * "spritesheet_" and "spritemap_", or passed in directly through SetAnim. Each setter stores the
 * frame list and the time per frame, then InitAnim rewinds to the first frame. Update advances
 * frames by elapsed milliseconds and Draw renders the current rectangle. Loading by name waits for
 * LoadContent unless a sheet is already held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Renlevan
{
    public class UIAnimation : UIContent
    {
        private Texture2D _spriteSheet;
        private string _spriteSheetName;
        private Dictionary<string, Rectangle> _spriteMap;
        private string _spriteMapName;

        private int _animFrameTime;
        private List<string> _animFrameList;
        private int _animFrameIndex;
        private bool _animLoop;

        private int _elapsedTime;
        private Rectangle _animFrame;

        /// <summary>
        /// Invoked when a non-looping animation runs past its last frame, with null event
        /// arguments; the animation then stops advancing.
        /// </summary>
        private EventHandler<EventArgs> _clientEvent;

        protected SpriteEffects _spriteEffects;

        public UIAnimation(ContentManager contentManager)
            : base(contentManager)
        {
        }

        public void SetClientEvent(EventHandler<EventArgs> clientEvent)
        {
            _clientEvent = clientEvent;
        }

        public void SetAnimName(string spriteSheetName, List<string> animFrameList, int animFrameRate, bool animLoop)
        {
            // A reload happens only when a sheet is already held under a different name. With no
            // sheet yet, the names are just stored and LoadContent loads both files later. A sheet
            // passed through SetAnim has no stored name unless one was set earlier, so a named
            // call after it reloads.
            bool reloadSheet = _spriteSheet != null && _spriteSheetName != "spritesheet_" + spriteSheetName;
            _spriteSheetName = "spritesheet_" + spriteSheetName;
            _spriteMapName = "spritemap_" + spriteSheetName;
            if (reloadSheet)
            {
                _spriteSheet = _contentManager.Load<Texture2D>("Graphics/" + _spriteSheetName);
                _spriteMap = _contentManager.Load<Dictionary<string, Rectangle>>("Graphics/" + _spriteMapName);
            }
            _animFrameList = animFrameList;
            // Truncated to whole milliseconds: a rate of 12 gives 1000/12 = 83.3, stored as 83.
            _animFrameTime = (int)(1000f / animFrameRate);
            _animLoop = animLoop;
            InitAnim();
        }

        /// <summary>
        /// The single-frame overloads pass a rate of 0 and no loop; with only one frame Update
        /// never advances, so the frame time is not used.
        /// </summary>
        public void SetAnimName(string spriteSheetName, string singleFrame)
        {
            List<string> frameList = new List<string>();
            frameList.Add(singleFrame);
            SetAnimName(spriteSheetName, frameList, 0, false);
        }

        public void SetAnimName(string spriteSheetName, string singleFrame, Color color)
        {
            List<string> frameList = new List<string>();
            frameList.Add(singleFrame);
            SetAnimName(spriteSheetName, frameList, 0, false);
            _drawColor = color;
        }

        public void SetAnim(Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap, List<string> animFrameList, int animFrameRate, bool animLoop)
        {
            _spriteSheet = spriteSheet;
            _spriteMap = spriteMap;
            _animFrameList = animFrameList;
            _animFrameTime = (int)(1000f / animFrameRate);
            _animLoop = animLoop;

            InitAnim();
        }

        public void SetAnim(Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap, string singleFrame)
        {
            List<string> frameList = new List<string>();
            frameList.Add(singleFrame);
            SetAnim(spriteSheet, spriteMap, frameList, 0, false);
        }

        /// <summary>
        /// Until a sprite map exists the current rectangle is left unchanged, and LoadContent calls
        /// this again after loading the map. With no frame list, the map's first entry is shown.
        /// </summary>
        private void InitAnim()
        {
            _animFrameIndex = 0;
            _elapsedTime = 0;

            if (_spriteMap != null)
            {
                if (_animFrameList != null)
                {
                    _animFrame = _spriteMap[_animFrameList[0]];
                }
                else
                {
                    _animFrame = _spriteMap.ElementAt(0).Value;
                }
            }
        }

        public override void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild, int positionTransitionTime = 0)
        {
            if (_spriteSheet != null && _spriteMap != null)
            {
                // The layout size is the current frame times the scale, so a 32x16 frame at scale
                // 1.5 lays out as 48x24. Without both sheet and map the component is not
                // positioned.
                _drawSize = new Vector2(_animFrame.Width, _animFrame.Height) * _scale;
                base.CalculateDrawPosition(parentContainer, previousChild, positionTransitionTime);
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();
            if (_spriteSheet == null && _spriteSheetName != null)
            {
                _spriteSheet = _contentManager.Load<Texture2D>("Graphics/" + _spriteSheetName);
                // The map is loaded and the animation rewound only inside this branch, so here a
                // missing map is loaded only together with the sheet.
                if (_spriteMap == null && _spriteMapName != null)
                {
                    _spriteMap = _contentManager.Load<Dictionary<string, Rectangle>>("Graphics/" + _spriteMapName);
                    InitAnim();
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Needs a nonzero frame time and at least two frames. A finished non-looping animation
            // that has a client event zeroes the frame time, which stops it here.
            if (_animFrameTime != 0 && _animFrameList != null && _animFrameList.Count > 1)
            {
                _elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
                // Subtracting one frame time keeps the leftover. With 83 ms frames and 16 ms
                // ticks: 16, 32, 48, 64, 80, 96 > 83, so the frame advances and 13 ms carry over.
                // At most one frame advances per call, even after a long pause.
                if (_elapsedTime > _animFrameTime)
                {
                    _elapsedTime -= _animFrameTime;
                    // At the last frame of a non-looping animation with no client event, the index
                    // stays and the last frame keeps showing.
                    if (_animFrameIndex < _animFrameList.Count - 1)
                    {
                        _animFrameIndex++;
                    }
                    else if (_animLoop)
                    {
                        _animFrameIndex = 0;
                    }
                    else if (_clientEvent != null)
                    {
                        // The frame time is zeroed before the handler runs, so the handler fires
                        // only once.
                        _animFrameTime = 0;
                        _clientEvent(this, null);
                    }

                    _animFrame = _spriteMap[_animFrameList[_animFrameIndex]];
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset)
        {
            if (_preDrawn)
            {
                base.Draw(spriteBatch, matrix, transitionAlpha, collectionOffset);

                if (_spriteSheet != null && _spriteMap != null)
                {
                    // Each animation opens and closes its own batch with the caller's matrix. In
                    // Deferred mode the 0.5 layer depth has no effect on order.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, matrix);
                    // The alpha is the product of draw color, transition, blink and effect alpha,
                    // so a transition of 0.5 with an effect alpha of 0.5 draws at a quarter.
                    spriteBatch.Draw(_spriteSheet,
                        _positionInParent + collectionOffset + _effectPosition,
                        _animFrame,
                        _drawColor * transitionAlpha * BlinkAlpha * _effectAlpha,
                        _effectRotation,
                        _drawOrigin,
                        _scale * _effectScale,
                        _spriteEffects,
                        0.5f);
                    spriteBatch.End();
                }
            }
        }
    }
}
