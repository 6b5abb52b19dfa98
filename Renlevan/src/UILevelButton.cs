/*
 * Builds a 384x96 level-selection button with a 96-pixel play area on the left and a tappable
 * description area filling the rest. The play area holds the level graphic, an optional dim
 * overlay and a status icon. Taps carry no data of their own: each handler sets _eventType and
 * raises a tap gesture through SendGestureEvent, and the listener reads the reason with
 * GetEventType, which also clears it. A locked button moves on through SetUnlockable and Unlock,
 * whose 31-frame animation ends in UnlockCompleted while Update fades the dim overlay out.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Renlevan
{
    public class UILevelButton : UIContainer
    {
        /// <summary>
        /// Reasons a tap is reported; None whenever no reason is pending.
        /// </summary>
        public enum EventType
        {
            None,
            ToggleMissions,
            Play,
            Unlock,
            UnlockCompleted
        }

        #region Level Data
        /// <summary>
        /// Passed unchanged to every StartBlink call on the icon.
        /// </summary>
        private int                     _blinkTime = 750;
        #endregion

        #region UI Data
        /// <summary>
        /// Holds a reason only while SendGestureEvent runs, except after UnlockCompleted, where it
        /// stays set until GetEventType reads it.
        /// </summary>
        private EventType               _eventType;

        private UIContainer             _playContainer;
        private UIAnimation             _levelGraphic;

        private UIAnimation             _dimGraphic;
        private UIAnimation             _iconGraphic;

        /// <summary>
        /// Drives the dim overlay's alpha; it exists only for buttons built locked.
        /// </summary>
        private Phaser                  _dimPhaser;

        private Texture2D               _spriteSheet;
        private Dictionary<string, Rectangle>   _spriteMap;
        #endregion

        #region Fields
        private SpriteFont              _font;

        private int                     _id;
        public int Id
        {
            get
            {
                return _id;
            }
        }

        private int                     _index;
        public int Index
        {
            get
            {
                return _index;
            }
        }
        #endregion

        #region Initialization
        public UILevelButton(ContentManager contentManager, string text, string description, SpriteFont font, string graphicName, bool locked, bool unlockable, int id, int index) : base(contentManager)
        {
            _spriteSheet                = _contentManager.Load<Texture2D>("Graphics/spritesheet_level");
            _spriteMap                  = _contentManager.Load<Dictionary<string, Rectangle>>("Graphics/spritemap_level");

            _id                         = id;
            _index                      = index;
            _font                       = font;

            SetSize(new Vector2(384, 96));
            SetDefaultSpacing(new Vector2(0, 0), new Vector2(0, 0));

            _drawBasicBackground        = false;

            // Full inner height, measured with no sibling bounds, shared by both inner containers.
            float availableHeight       = GetAvailableHeight(null, null);

            _playContainer              = new UIContainer(contentManager);
            _playContainer.SetSize(new Vector2(96, availableHeight));
            _playContainer.SetHAlign(HAlignRule.LeftInContainer, this);
            _playContainer.SetVAlign(VAlignRule.CenterInContainer, this);

            // Three cases: an unlocked button starts play when tapped, a locked but unlockable one
            // requests an unlock, and a locked, non-unlockable one leaves the play area untappable
            // and without a bevel.
            if (!locked)
            {
                _playContainer.IsTappable   = true;
                _playContainer.DrawBevelEdge = true;
                _playContainer.SetClientEvent(new EventHandler<UIEvent>(LevelPlay_Tapped));
            }
            else if (unlockable)
            {
                _playContainer.IsTappable   = true;
                _playContainer.DrawBevelEdge = true;
                _playContainer.SetClientEvent(new EventHandler<UIEvent>(LevelUnlock_Tapped));
            }

            _playContainer.AddTo(this);

            _levelGraphic               = new UIAnimation(_contentManager);
            _levelGraphic.SetAnim(_spriteSheet, _spriteMap, graphicName);
            _levelGraphic.DrawColor     = Color.White;
            _levelGraphic.SetHAlign(HAlignRule.CenterInContainer, _playContainer);
            _levelGraphic.SetVAlign(VAlignRule.CenterInContainer, _playContainer);
            _levelGraphic.AddTo(_playContainer);

            if (locked)
            {
                _dimGraphic             = new UIAnimation(_contentManager);
                _dimGraphic.SetAnim(_spriteSheet, _spriteMap, "level_dimmed");
                _dimGraphic.SetHAlign(HAlignRule.CenterInContainer, _playContainer);
                _dimGraphic.SetVAlign(VAlignRule.CenterInContainer, _playContainer);
                _dimGraphic.AddTo(_playContainer);

                _dimPhaser              = new Phaser();
                // Start and end are both 1, so the overlay holds full alpha until Unlock restarts
                // the phaser towards 0.
                _dimPhaser.StartFloatPhaser(0, 1f, 1f, Phaser.PhaseFunction.Linear);  

                _iconGraphic            = new UIAnimation(_contentManager);
                _iconGraphic.SetAnim(_spriteSheet, _spriteMap, unlockable ? "unlocked" : "locked");
                _iconGraphic.SetHAlign(HAlignRule.CenterInContainer, _playContainer);
                _iconGraphic.SetVAlign(VAlignRule.CenterInContainer, _playContainer);
                _iconGraphic.AddTo(_playContainer);

                // Only unlockable icons blink at first, and each blink calls IconBlink.
                if (unlockable)
                {
                    _iconGraphic.StartBlink(_blinkTime, IconBlink);
                } 
            }
            else
            {
                _iconGraphic            = new UIAnimation(_contentManager);
                _iconGraphic.SetAnim(_spriteSheet, _spriteMap, "play");
                _iconGraphic.SetHAlign(HAlignRule.CenterInContainer, _playContainer);
                _iconGraphic.SetVAlign(VAlignRule.CenterInContainer, _playContainer);
                _iconGraphic.AddTo(_playContainer);
            }

            // This is the width remaining to the right of the play container, so the description
            // area fills the rest of the 384 pixels.
            float remainingWidth        = GetAvailableWidth(_playContainer, null);

            UIContainer descContainer   = new UIContainer(contentManager);
            descContainer.SetSize(new Vector2(remainingWidth, availableHeight));
            descContainer.SetHAlign(HAlignRule.RightInContainer, this);
            descContainer.SetVAlign(VAlignRule.CenterInContainer, this);
            descContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
            descContainer.IsTappable    = true;
            descContainer.SetClientEvent(new EventHandler<UIEvent>(LevelTitle_Tapped));
            AddChild(descContainer);

            UIText lnkText				= new UIText(_contentManager, description, font, Color.White);  
            lnkText.SetHAlign(HAlignRule.CenterInContainer, descContainer);
            lnkText.SetVAlign(VAlignRule.CenterInContainer, descContainer);
            // The description wraps onto several lines at 1.5x scale and is centred in its area.
            lnkText.SetTextLayout(UIText.UITextLayout.SplitLines);
            lnkText.Scale = new Vector2(1.5f);
            lnkText.AddTo(descContainer);
        }
        #endregion

        #region UI Data
        /// <summary>
        /// Moves a locked button to the unlockable state: the unlocked icon blinks, the play area
        /// gains a bevel, and taps request an unlock.
        /// </summary>
        public void SetUnlockable()
        {
            _iconGraphic.SetAnim(_spriteSheet, _spriteMap, "unlocked");
            // Recomputes the icon's draw position after the animation change.
            _iconGraphic.CalculateDrawPosition(this, null);
            _iconGraphic.StartBlink(_blinkTime, IconBlink);

            _playContainer.IsTappable   = true;
            _playContainer.DrawBevelEdge = true;
            _playContainer.SetClientEvent(new EventHandler<UIEvent>(LevelUnlock_Tapped));
        }

        /// <summary>
        /// Same steps as SetUnlockable, except that the icon shows play and taps report Play.
        /// </summary>
        public void SetUnlockedPlayable()
        {
            _iconGraphic.SetAnim(_spriteSheet, _spriteMap, "play");
            _iconGraphic.CalculateDrawPosition(this, null);
            _iconGraphic.StartBlink(_blinkTime, IconBlink);

            _playContainer.IsTappable   = true;
            _playContainer.DrawBevelEdge = true;
            _playContainer.SetClientEvent(new EventHandler<UIEvent>(LevelPlay_Tapped));
        }

        public void Unblink()
        {
            _iconGraphic.StopBlink();
        }

        /// <summary>
        /// Needs a button built locked, since only then is _dimPhaser created. From here on, taps
        /// on the play area report Play, even while the animation is still running.
        /// </summary>
        public void Unlock()
        {
            _playContainer.SetClientEvent(new EventHandler<UIEvent>(LevelPlay_Tapped));

            List<string> unlockFrames = new List<string>();

            // Frame names run from "unlock_01" to "unlock_31"; PadLeft turns 5 into "05", giving
            // "unlock_05".
            for (int i = 1; i <= 31; ++i)
            {
                unlockFrames.Add("unlock_" + i.ToString().PadLeft(2, '0'));
            }

            // The blink stops first, and UnlockCompleted is attached as the icon's client event
            // before the frames are set.
            _iconGraphic.StopBlink();
            _iconGraphic.SetClientEvent(new EventHandler<EventArgs>(UnlockCompleted));
            _iconGraphic.SetAnim(_spriteSheet, _spriteMap, unlockFrames, 10, false);
            _iconGraphic.CalculateDrawPosition(this, null);

            // Fades the dim overlay from 1 to 0 alongside the icon animation, and Update copies
            // the value into the overlay's alpha.
            _dimPhaser.StartFloatPhaser(2000, 1f, 0f, Phaser.PhaseFunction.Linear); 
        }

        public void UnlockCompleted(object sender, EventArgs e)
        {
            // Detaching the handler means UnlockCompleted runs at most once for each time it is
            // attached.
            _iconGraphic.SetClientEvent(null);
            // Unlike the tap handlers, this one does not reset the type after sending, so it stays
            // UnlockCompleted until GetEventType reads it.
            _eventType = EventType.UnlockCompleted;
            SendGestureEvent(GestureType.Tap, 0f);
        }

        /// <summary>
        /// Reads once: returns the pending reason and resets it to None, so a second call returns
        /// None.
        /// </summary>
        public EventType GetEventType()
        {
            EventType returnEvent   = _eventType;
            _eventType              = EventType.None;

            return returnEvent;
        }

        protected void LevelTitle_Tapped(object sender, UIEvent e)
        {
            // The reason is set only around the send, so a listener must call GetEventType while
            // it handles this gesture; once SendGestureEvent returns, the value is None again.
            _eventType              = EventType.Play;
            SendGestureEvent(GestureType.Tap, 0f);
            _eventType              = EventType.None;
        }

        protected void LevelPlay_Tapped(object sender, UIEvent e)
        {
            _eventType              = EventType.Play;
            SendGestureEvent(GestureType.Tap, 0f);
            _eventType              = EventType.None;
        }

        protected void LevelUnlock_Tapped(object sender, UIEvent e)
        {
            _eventType              = EventType.Unlock;
            SendGestureEvent(GestureType.Tap, 0f);
            _eventType              = EventType.None;
        }

        /// <summary>
        /// Raises a tap without setting a reason, so a listener gets whatever is pending, usually
        /// None.
        /// </summary>
        protected void IconBlink(object sender, EventArgs e)
        {
            SendGestureEvent(GestureType.Tap, 0f);
        }
        #endregion

        #region Loop
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Only locked buttons have a dim overlay and phaser; the others skip the fade.
            if (_dimGraphic != null)
            {
                _dimPhaser.Update(gameTime);
                _dimGraphic.EffectAlpha = _dimPhaser.CurrentFloat;
            }

            _iconGraphic.Update(gameTime);
        }
        #endregion
    }
}
