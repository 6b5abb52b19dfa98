/*
 * Plays a one-shot mystery-box reward animation and picks the reward. MysteryBoxAward is a state
 * machine driven by Update. On its first tick it reads the stored box count. If any boxes exist,
 * it draws a random award into a MysteryBoxEvent, moves the box in and steps through the box's
 * sprite frames. It then hands the award to the client handler, floats the award upward, drops the
 * box away and fades the award out. Phaser objects carry all motion and fading, and Draw renders
 * whatever the current state shows; LoadContent must run before the first Update.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PlatformSupport;
using Renlevan.Common.Localization;

namespace Renlevan
{
    /// <summary>
    /// Event payload for one award: its kind and amount, plus the fonts, colors, scale and centered
    /// origins Draw needs for its label and description.
    /// </summary>
    public class MysteryBoxEvent : EventArgs
    {
        public MysteryBoxAwardType AwardType;
        public int Amount;

        /// <summary>
        /// Every award built by AwardLottery passes null here.
        /// </summary>
        public string SpriteMapKey;

        public string Label;
        public string Description;

        /// <summary>
        /// Half the measured text size, so using it as the draw origin centers the text on the draw
        /// position. It is computed once in the constructor and does not follow later edits to
        /// Label or Description.
        /// </summary>
        public Vector2 LabelOrigin;
        public Vector2 DescriptionOrigin;

        public SpriteFont LabelFont;
        public SpriteFont DescriptionFont;

        public Color LabelColor;
        public Color DescriptionColor;

        public float LabelScale;

        public MysteryBoxEvent(MysteryBoxAwardType awardType, int amount, string spriteMapKey, string label, string description, SpriteFont labelFont, SpriteFont descriptionFont, Color labelColor, Color descriptionColor, float labelScale)
        {
            AwardType = awardType;
            Amount = amount;
            SpriteMapKey = spriteMapKey;

            Label = label;
            Description = description;

            LabelFont = labelFont;
            DescriptionFont = descriptionFont;

            LabelColor = labelColor;
            DescriptionColor = descriptionColor;

            // Both fonts are dereferenced here, so they must be non-null when the event is
            // constructed.
            LabelOrigin = LabelFont.MeasureString(Label) * 0.5f;
            DescriptionOrigin = DescriptionFont.MeasureString(Description) * 0.5f;

            LabelScale = labelScale;
        }
    }

    public class MysteryBoxAward
    {
        /// <summary>
        /// States advance in declaration order from Init, except that Init jumps straight to
        /// InActive when no boxes are stored; no case leaves InActive.
        /// </summary>
        private enum State
        {
            Init,
            BoxArriving,
            BoxOpening,
            AwardEmerging,
            BoxFalling,
            AwardFading,
            InActive
        }

        State _state;

        /// <summary>
        /// _boxPosition is reused: it moves the box in during BoxArriving and, once restarted,
        /// drops it back out during BoxFalling.
        /// </summary>
        Phaser _boxPosition;
        Phaser _awardPosition;
        Phaser _awardAlpha;

        Rectangle _screenBounds;
        Rectangle _boxRect;
        Rectangle _splitBoxRect1;
        Rectangle _splitBoxRect2;

        Vector2 _boxOffScreenPosition;
        Vector2 _boxOrigin;

        SpriteFont _uiFont;
        SpriteFont _scoreFont;
        SpriteFont _multiplierFont;

        Game _game;
        Camera2D _camera;

        ISensorManager _sensorManager;
        IStashManager _stashManager;

        Rectangle _glowRect;
        Vector2 _glowOrigin = Vector2.Zero;
        Color _glowColor = Color.Teal;
        float _glowScale;

        IAudioPolicy _audioPolicy;
        int _awardSound;

        Texture2D _spriteSheet;
        Dictionary<string, Rectangle> _spriteMap;

        /// <summary>
        /// Milliseconds built up toward the next sprite frame; each frame lasts _frameTime, which
        /// is 100 ms.
        /// </summary>
        int _elapsedTime = 0;
        int _frameTime = 100;

        float _gfxScale = 2f;
        /// <summary>
        /// Incremented before each key is built, so the first keys tried are "mysterybox_-1" and
        /// "mysterybox_00" before "mysterybox_01" is reached.
        /// </summary>
        int _animFrame = -2;

        MysteryBoxEvent _currentAward;

        /// <summary>
        /// Invoked with the award when the box opens, or with null args when no boxes are stored.
        /// </summary>
        EventHandler<MysteryBoxEvent> _clientEvent;
        Random _random;

        /// <summary>
        /// Game, camera and services come from GlobalData and the game's service container. They
        /// are used later without null checks, so the three services must be registered first. The
        /// screen bounds are captured once, here.
        /// </summary>
        public MysteryBoxAward(SpriteFont uiFont, SpriteFont scoreFont, SpriteFont multiplierFont, EventHandler<MysteryBoxEvent> clientEvent, Color glowColor, float glowScale)
        {
            _game = GlobalData.RenlevanGame;
            _camera = (Camera2D)GlobalData.Camera;
            _screenBounds = _camera.displayBoundsAsNative;

            _sensorManager = (ISensorManager)_game.Services.GetService(typeof(ISensorManager));
            _stashManager = (IStashManager)_game.Services.GetService(typeof(IStashManager));
            _audioPolicy = (IAudioPolicy)_game.Services.GetService(typeof(IAudioPolicy));

            _random = new Random();

            _uiFont = uiFont;
            _scoreFont = scoreFont;
            _multiplierFont = multiplierFont;
            _clientEvent = clientEvent;

            _glowColor = glowColor;
            _glowScale = glowScale;
        }

        /// <summary>
        /// Replaces the handler rather than adding to it.
        /// </summary>
        public void SetClientEvent(EventHandler<MysteryBoxEvent> clientEvent)
        {
            _clientEvent = clientEvent;
        }

        /// <summary>
        /// Must run before Update. It loads the sheet and its key-to-rectangle map and takes
        /// "mysterybox_01" as the starting box frame. A missing "mysterybox_01" or "glow" key
        /// throws from the dictionary indexer.
        /// </summary>
        public void LoadContent(Microsoft.Xna.Framework.Content.ContentManager contentManager)
        {
            _spriteSheet = contentManager.Load<Texture2D>("Graphics/spritesheet_mysterybox");
            _spriteMap = contentManager.Load<Dictionary<string, Rectangle>>("Graphics/spritemap_mysterybox");
            _boxRect = _spriteMap["mysterybox_01"];
            _boxOrigin = new Vector2(_boxRect.Width, _boxRect.Height) * 0.5f;

            _glowRect = _spriteMap["glow"];
            _glowOrigin = new Vector2(_glowRect.Width, _glowRect.Height) * 0.5f;

            _awardSound = _audioPolicy.LoadSound("mysterybox_award", true);
        }

        private void AwardLottery(int awardLevel)
        {
            // Level is clamped to 0..5, so luck runs from 1.0 to 2.0. For example, level 4 gives
            // luck 1.8.
            int level = MathHelper.Clamp(awardLevel, 0, 5);
            float luck = 1 + (level * 0.2f);

            // Next(0, 100) yields 0..99, so the tiers split as 39% points (61..99), 20% fruit
            // (41..60), 20% free rewind (21..40), 15% score multiplier (6..20) and 6% fruit
            // multiplier (0..5). Luck only shifts the odds inside a tier.
            int lottery = _random.Next(0, 100);
            if (lottery > 60)
            {
                float selectedLuck = _random.Next(0, 100);
                int selectedLottery = 150;
                // Thresholds are cumulative and scaled by luck. At luck 1.0 the odds are 2% for
                // 500, 3% for 400, 5% for 350, 15% for 300, 25% for 250, 30% for 200 and 20% for
                // the 150 default. At luck 2.0 the 250 threshold reaches 100, so 200 and 150 can
                // no longer be drawn.
                if (selectedLuck < 2 * luck)
                    selectedLottery = 500;
                else if (selectedLuck < 5 * luck)
                    selectedLottery = 400;
                else if (selectedLuck < 10 * luck)
                    selectedLottery = 350;
                else if (selectedLuck < 25 * luck)
                    selectedLottery = 300;
                else if (selectedLuck < 50 * luck)
                    selectedLottery = 250;
                else if (selectedLuck < 80 * luck)
                    selectedLottery = 200;

                // The label is the bare number; the description formats the same number into the
                // localized text.
                _currentAward = new MysteryBoxEvent(MysteryBoxAwardType.Points, selectedLottery, null, selectedLottery.ToString(), String.Format(Localization.String_ExtraPointsAwarded, selectedLottery), _scoreFont, _uiFont, Color.White, Color.White, 0.6f);
            }
            else if (lottery > 40)
            {
                float selectedLuck = _random.Next(0, 100);
                int selectedLottery = 50;
                // At luck 1.0 the odds are 5% for 250, 5% for 200, 15% for 150, 25% for 100 and
                // 50% for the default 50. At luck 2.0 the 100 threshold reaches 100, so 50 is
                // never drawn.
                if (selectedLuck < 5 * luck)
                    selectedLottery = 250;
                else if (selectedLuck < 10 * luck)
                    selectedLottery = 200;
                else if (selectedLuck < 25 * luck)
                    selectedLottery = 150;
                else if (selectedLuck < 50 * luck)
                    selectedLottery = 100;

                _currentAward = new MysteryBoxEvent(MysteryBoxAwardType.Fruit, selectedLottery, null, Localization.String_FruitSymbol + selectedLottery, String.Format(Localization.String_ExtraFruitAwarded, selectedLottery), _scoreFont, _uiFont, Color.LightGreen, Color.White, 0.6f);
            }
            else if (lottery > 20)
            {
                // A free rewind has no lottery of its own: its amount is always 1 and its symbol
                // label is drawn at scale 1.2.
                _currentAward = new MysteryBoxEvent(MysteryBoxAwardType.FreeRewind, 1, null, Localization.String_HeartSymbol, Localization.String_FreeRewind, _scoreFont, _uiFont, Color.Red, Color.White, 1.2f);
            }
            else if (lottery > 5)
            {
                float selectedLuck = _random.Next(0, 100);
                int selectedLottery = 1;
                // At luck 1.0 the odds are 5% for +5, 10% for +4, 15% for +3, 30% for +2 and 40%
                // for +1. At luck 2.0 the +2 threshold is 120, so +1 disappears.
                if (selectedLuck < 5 * luck)
                    selectedLottery = 5;
                else if (selectedLuck < 15 * luck)
                    selectedLottery = 4;
                else if (selectedLuck < 30 * luck)
                    selectedLottery = 3;
                else if (selectedLuck < 60 * luck)
                    selectedLottery = 2;

                string multiply = "+ " + selectedLottery.ToString() + Localization.String_MultiplierSymbol;
                _currentAward = new MysteryBoxEvent(MysteryBoxAwardType.ScoreMultiplier, selectedLottery, null, multiply, Localization.String_ExtraScoreMultiplierAwarded, _multiplierFont, _uiFont, Color.Orange, Color.White, 1);
            }
            else
            {
                float selectedLuck = _random.Next(0, 100);
                int selectedLottery = 1;
                // At luck 1.0 the odds are 1% for +3, 4% for +2 and 95% for +1. At luck 2.0 they
                // become 2%, 8% and 90%.
                if (selectedLuck < 1 * luck)
                    selectedLottery = 3;
                else if (selectedLuck < 5 * luck)
                    selectedLottery = 2;

                string multiply = "+ " + selectedLottery.ToString() + Localization.String_MultiplierSymbol;
                _currentAward = new MysteryBoxEvent(MysteryBoxAwardType.FruitMultiplier, selectedLottery, null, multiply, Localization.String_ExtraFruitMultiplierAwarded, _multiplierFont, _uiFont, Color.LightGreen, Color.White, 1);
            }
        }


        /// <summary>
        /// Advances the state machine one tick. Each case updates only the phasers its state uses,
        /// and a state change takes effect on the next call.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            switch (_state)
            {
                case State.Init:

                    // A missing setting reads as 0, which skips straight to InActive.
                    int boxCount = PlatformSupport.Settings.ReadSetting("mysteryboxcount", 0);
                    if (boxCount > 0)
                    {
                        int awardLevel = _stashManager.GetItemLevel("mysteryboxaward");
                        // The lottery level is the box count times the stash item level, clamped
                        // inside AwardLottery. An item level of 0 gives luck 1.0 whatever the
                        // count; 2 boxes at level 2 give level 4.
                        AwardLottery(boxCount * awardLevel);

                        // The start point is horizontally centered and 1.5 box heights below the
                        // bottom of the captured screen bounds. From there the box eases toward
                        // Vector2.Zero over 1500 ms.
                        _boxOffScreenPosition = new Vector2(_screenBounds.Center.X, _screenBounds.Bottom + _boxRect.Height + _boxOrigin.Y);
                        _boxPosition = new Phaser();
                        _boxPosition.StartVector2Phaser(1500, _boxOffScreenPosition, Vector2.Zero, Phaser.PhaseFunction.Sine);

                        _state = State.BoxArriving;
                    }
                    else
                    {
                        _state = State.InActive;

                        // A handler must therefore accept a null MysteryBoxEvent, which means no
                        // box this time.
                        if (_clientEvent != null)
                            _clientEvent(this, null);
                    }
                    break;

                case State.BoxArriving:
                    _boxPosition.Update(gameTime);
                    // Frames advance while the box moves; the end-of-animation result is ignored
                    // in this state.
                    _elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
                    UpdateAnimFrame();
                    if (_boxPosition.IsEnded())
                    {
                        _state = State.BoxOpening;
                    }
                    break;

                case State.BoxOpening:
                    _elapsedTime += gameTime.ElapsedGameTime.Milliseconds;
                    // The frame counter kept advancing during arrival, so opening ends at the
                    // first key missing after wherever arrival left it.
                    if(UpdateAnimFrame() == true)
                    {
                        _awardAlpha = new Phaser();
                        _awardAlpha.StartFloatPhaser(1500, 0, 1, Phaser.PhaseFunction.Linear);

                        _awardPosition = new Phaser();
                        // The award starts 60 units below the box position and ends 60 above it,
                        // each offset rotated by the sensor orientation matrix, so it rises 120
                        // units along the current orientation.
                        Vector2 awardStartPosition = _boxPosition.CurrentVector2 + Vector2.Transform(new Vector2(0, 60), _sensorManager.GetOrientationMatrix());
                        Vector2 awardEndPosition = _boxPosition.CurrentVector2 + Vector2.Transform(new Vector2(0, -60), _sensorManager.GetOrientationMatrix());
                        _awardPosition.StartVector2Phaser(1500, awardStartPosition, awardEndPosition, Phaser.PhaseFunction.InversePower);

                        // The split halves replace the closed box; Draw uses them only while
                        // AwardEmerging.
                        _splitBoxRect1 = _spriteMap["mysterybox_split_back"];
                        _splitBoxRect2 = _spriteMap["mysterybox_split_front"];

                        // The client receives the award at the moment the box opens, before
                        // anything about it is drawn.
                        if (_clientEvent != null)
                            _clientEvent(this, _currentAward);

                        _state = State.AwardEmerging;

                        _audioPolicy.PlaySound(_awardSound, 1, 0, true, false);
                    }
                    break;

                case State.AwardEmerging:
                    _awardAlpha.Update(gameTime);
                    _awardPosition.Update(gameTime);
                    // Alpha and position both started on the same tick with 1500 ms and are
                    // updated together, so the fade-in finishes alongside the rise.
                    if (_awardPosition.IsEnded())
                    {
                        // The box drops from where it stopped back to the starting point in 1000
                        // ms, reusing the same Phaser.
                        _boxPosition.StartVector2Phaser(1000, _boxPosition.CurrentVector2, _boxOffScreenPosition, Phaser.PhaseFunction.Cosine);
                        _state = State.BoxFalling;
                    }
                    break;                
                
                case State.BoxFalling:
                    // Alpha keeps updating here so an unfinished fade-in can complete while the
                    // box falls.
                    _awardAlpha.Update(gameTime);
                    _boxPosition.Update(gameTime);
                    if (_boxPosition.IsEnded())
                    {
                        // Fades from whatever alpha was reached, over 2000 ms, so the text does
                        // not jump if the fade-in had not finished.
                        _awardAlpha.StartFloatPhaser(2000, _awardAlpha.CurrentFloat, 0, Phaser.PhaseFunction.Linear);
                        _state = State.AwardFading;
                    }
                    break;

                case State.AwardFading:
                    _awardAlpha.Update(gameTime);
                    if (_awardAlpha.IsEnded())
                    {
                        _state = State.InActive;
                    }
                    break;

                case State.InActive:
                    break;
            }
        }

        /// <summary>
        /// Takes at most one frame per call once at least 100 ms has built up, carrying the
        /// remainder: with 130 ms built up, one frame is taken and 30 ms carries over. It returns
        /// true on any call that takes a frame whose key is missing, and leaves _boxRect on the
        /// last frame found.
        /// </summary>
        private bool UpdateAnimFrame()
        {
            bool endOfAnim = false;
            if (_elapsedTime >= _frameTime)
            {
                _elapsedTime -= _frameTime;
                ++_animFrame;

                string spriteKey = "mysterybox_" + _animFrame.ToString().PadLeft(2,'0');
                if (_spriteMap.ContainsKey(spriteKey))
                {
                    _boxRect = _spriteMap[spriteKey];
                }
                else
                {
                    endOfAnim = true;
                }
            }

            return endOfAnim;
        }

        /// <summary>
        /// Each drawing state opens its own Begin/End pair with the camera's menu matrix, so this
        /// must be called outside any active batch on the same SpriteBatch.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            float rotation = _sensorManager.GetDrawRotation();
            // The description is placed 50 units from the label along the current orientation.
            Vector2 labelYOffset = Vector2.Transform(new Vector2(0, 50), _sensorManager.GetOrientationMatrix());
            
            // Draw state stuff
            switch (_state)
            {
                case State.AwardEmerging:
                    // With Deferred sorting the layer depths do not decide stacking; call order
                    // does. The back half, glow, label and front half are drawn in that order, so
                    // the front half overlaps the label.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, _camera.GetMenuMatrix());
                    spriteBatch.Draw(_spriteSheet, _boxPosition.CurrentVector2, _splitBoxRect1, Color.LightPink, rotation, _boxOrigin, _gfxScale, SpriteEffects.None, 0.6f);

                    // The glow is skipped when its scale is 0. Otherwise it is drawn unrotated at
                    // twice the glow scale and tinted by the award alpha.
                    if(_glowScale != 0)
                        spriteBatch.Draw(_spriteSheet, _awardPosition.CurrentVector2, _glowRect, _glowColor * _awardAlpha.CurrentFloat, 0, _glowOrigin, 2f * _glowScale, SpriteEffects.None, 0.5f);

                    // The label is not faded here; only the glow follows alpha while emerging, and
                    // the description appears from BoxFalling on.
                    spriteBatch.DrawString(_currentAward.LabelFont, _currentAward.Label, _awardPosition.CurrentVector2, _currentAward.LabelColor, rotation, _currentAward.LabelOrigin, _currentAward.LabelScale, SpriteEffects.None, 0.4f);
                    spriteBatch.Draw(_spriteSheet, _boxPosition.CurrentVector2, _splitBoxRect2, Color.LightPink, rotation, _boxOrigin, _gfxScale, SpriteEffects.None, 0.3f);
                    spriteBatch.End();
                    break;

                case State.BoxFalling:
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, _camera.GetMenuMatrix());
                    // The whole box is drawn with the last animation frame still held in _boxRect.
                    spriteBatch.Draw(_spriteSheet, _boxPosition.CurrentVector2, _boxRect, Color.LightPink, rotation, _boxOrigin, _gfxScale, SpriteEffects.None, 0.5f);

                    if (_glowScale != 0)
                        spriteBatch.Draw(_spriteSheet, _awardPosition.CurrentVector2, _glowRect, _glowColor * _awardAlpha.CurrentFloat, 0, _glowOrigin, 2f * _glowScale, SpriteEffects.None, 0.5f);
                    
                    spriteBatch.DrawString(_currentAward.LabelFont, _currentAward.Label, _awardPosition.CurrentVector2, _currentAward.LabelColor * _awardAlpha.CurrentFloat, rotation, _currentAward.LabelOrigin, _currentAward.LabelScale, SpriteEffects.None, 0.4f);
                    // The description is drawn at a fixed scale of 1.5, independent of LabelScale.
                    spriteBatch.DrawString(_currentAward.DescriptionFont, _currentAward.Description, _awardPosition.CurrentVector2 + labelYOffset, _currentAward.DescriptionColor * _awardAlpha.CurrentFloat, rotation, _currentAward.DescriptionOrigin, 1.5f, SpriteEffects.None, 0.4f);
                    spriteBatch.End();
                    break;

                case State.AwardFading:
                    // The box is gone by now; only the glow and both texts remain, fading
                    // together.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, _camera.GetMenuMatrix());
                    if (_glowScale != 0)
                        spriteBatch.Draw(_spriteSheet, _awardPosition.CurrentVector2, _glowRect, _glowColor * _awardAlpha.CurrentFloat, 0, _glowOrigin, 2f * _glowScale, SpriteEffects.None, 0.5f);

                    spriteBatch.DrawString(_currentAward.LabelFont, _currentAward.Label, _awardPosition.CurrentVector2, _currentAward.LabelColor * _awardAlpha.CurrentFloat, rotation, _currentAward.LabelOrigin, _currentAward.LabelScale, SpriteEffects.None, 0.4f);
                    spriteBatch.DrawString(_currentAward.DescriptionFont, _currentAward.Description, _awardPosition.CurrentVector2 + labelYOffset, _currentAward.DescriptionColor * _awardAlpha.CurrentFloat, rotation, _currentAward.DescriptionOrigin, 1.5f, SpriteEffects.None, 0.4f);
                    spriteBatch.End();
                    break;

                case State.Init:
                case State.InActive:
                    break;

                default:
                    // Covers BoxArriving and BoxOpening, drawing the current animation frame.
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, _camera.GetMenuMatrix());
                    spriteBatch.Draw(_spriteSheet, _boxPosition.CurrentVector2, _boxRect, Color.LightPink, rotation, _boxOrigin, _gfxScale, SpriteEffects.None, 0.5f);
                    spriteBatch.End();
                    break;
            }
        }
    }
}
