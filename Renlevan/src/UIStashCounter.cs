/*
 * Shows the player's fruit stash as a counting label that animates between amounts. A Phaser holds
 * the displayed integer, and SetStashAmount starts a linear phase from the current value to the
 * new one. Update advances the phase, rewriting the text and playing a sound whenever the whole
 * number changes.
 */
using System;
using System.Linq;

using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Renlevan
{
    public class UIStashCounter : UIContainer
    {
        private IAudioPolicy _audioPolicy;
        private int _stashFruitSound;

        private Phaser _stashPhaser = new Phaser();
        private int _previousAmount;

        private SpriteFont _font;
        private string _stashString;
        private UIText _stashText;

        public UIStashCounter(ContentManager contentManager, int stashAmount, SpriteFont font, float width, float height, Color backGroundColor) : base (contentManager)
        {
            // The sound is loaded once here and played from Update.
            _audioPolicy = (IAudioPolicy)PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof(IAudioPolicy));
            _stashFruitSound = _audioPolicy.LoadSound("stashfruit", false);

            _font = font;
            _stashPhaser.StartIntPhaser(0, stashAmount, stashAmount, Phaser.PhaseFunction.Linear);
            // Starts equal to the initial amount, so Update stays silent until the phased value
            // moves.
            _previousAmount = stashAmount;

            SetLayout(new Vector2(width, height), FlowRule.NoFlow);
            SetDefaultSpacing(new Vector2(16,16), new Vector2(8,8));
            _basicBackgroundColor = backGroundColor;

            _stashString = Common.Localization.Localization.String_StashLabelSplit;
            UIText.UITextLayout layout = UIText.UITextLayout.SplitLines;
            // Two lines are used only if both fit inside the height minus top and bottom padding.
            // Example: line spacing 30, height 64 and padding 8 gives 60 > 48, so the single-line
            // label, shrunk to fit the width, is used.
            if ((font.LineSpacing * 2) > height - 2 * _padding.Y)
            {
                _stashString = Common.Localization.Localization.String_StashLabel;
                layout = UIText.UITextLayout.DownScaleToFitX;
            }
            _stashText = new UIText(_contentManager, String.Format(_stashString, _stashPhaser.CurrentInt), _font, Color.LightGreen);
            _stashText.SetHAlign(HAlignRule.CenterInContainer, this);
            _stashText.SetVAlign(VAlignRule.CenterInContainer, this);
            _stashText.SetTextLayout(layout);
            _stashText.Scale = new Vector2(1.5f);
            AddChild(_stashText);
        }

        public void SetStashAmount(int amount, bool phaseAmount, EventHandler<EventArgs> phaseEndedEvent)
        {
            // Phasing takes 3000 when requested and 0 otherwise, so without phasing the counter
            // jumps straight to the new amount. phaseEndedEvent is handed to the phaser to signal
            // the end.
            int phaseTime = (phaseAmount) ? 3000 : 0;
            _stashPhaser.StartIntPhaser(0, phaseTime, _stashPhaser.CurrentInt, amount, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, phaseEndedEvent);
        }

        public override void Update(GameTime gameTime)
        {
            _stashPhaser.Update(gameTime);
            // Compares whole numbers, so during a count the sound plays on each frame where the
            // shown value changes, and the text is reformatted and repositioned.
            if (_stashPhaser.CurrentInt != _previousAmount)
            {
                _audioPolicy.PlaySound(_stashFruitSound, 1f, 0f, false, true);
                _previousAmount = _stashPhaser.CurrentInt;
                _stashText.SetText(String.Format(_stashString, _previousAmount), Color.LightGreen);
                _stashText.CalculateDrawPosition(this, null);
            }
            base.Update(gameTime);
        }
    }
}
