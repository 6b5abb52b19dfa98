/*
 * Wide button with a sprite on the left, an optional caption under the sprite, and a larger title
 * to its right, sized by the caller. The three colors passed in are kept so Activate can gray
 * every part when disabled and restore them when enabled. The constructor ends by applying the
 * requested active state. SetText and SetTitle update the stored colors, so a later Activate(true)
 * reapplies the new ones.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Renlevan
{
    public class UIGraphicTextTitleButton : UIContainer
    {
        private UIText _buttonText;
        private UIText _titleText;
        private UIAnimation _buttonGraphic;
        private Color _buttonColor = Color.Teal;
        private Color _textColor = Color.White;
        private Color _titleColor = Color.White;

        public UIGraphicTextTitleButton(ContentManager contentManager, string text, string title, SpriteFont font, string spriteMapKey, Vector2 size, Color buttonColor, Color textColor, Color titleColor, bool active, Vector2 graphicOffset)
            : base (contentManager)
        {
            _buttonColor = buttonColor;
            _textColor = textColor;
            _titleColor = titleColor;
            this.SetLayout(size, FlowRule.NoFlow);
            this.SetDefaultSpacing(new Vector2(4,4), new Vector2(16,0));

            _buttonGraphic = new UIAnimation(_contentManager);
            // graphicOffset.X is an inset from the left edge, and graphicOffset.Y is a shift from
            // the vertical center.
            _buttonGraphic.SetHAlign(graphicOffset.X, HAlignRule.LeftInContainer, this);
            _buttonGraphic.SetVAlign(graphicOffset.Y, VAlignRule.CenterInContainer, this);
            _buttonGraphic.SetAnimName("ui", spriteMapKey);
            _buttonGraphic.Scale = new Vector2(1.5f);
            _buttonGraphic.AddTo(this);

            if (text != null)
            {
                // The caption may span the sprite width plus the inset on each side. For example,
                // a sprite 48 wide with offset 8 allows 64.
                float sideOffset = _buttonGraphic.DrawSize.X + 2*graphicOffset.X;
                _buttonText = new UIText(_contentManager, text, font, _textColor);
                _buttonText.SetHAlign(HAlignRule.CenterOfSibling, _buttonGraphic);
                _buttonText.SetVAlign(VAlignRule.BottomInContainer, this);
                _buttonText.SetAvailableWidth(sideOffset);
                _buttonText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _buttonText.AddTo(this);
            }

            _titleText = new UIText(_contentManager, title, font, _titleColor);
            // The title sits right of the sprite, shifted by offset.X minus 8. It is limited to
            // the width left beside the sprite and uses the DownScaleToFitX layout on its 1.5
            // scale.
            _titleText.SetHAlign((-8 + graphicOffset.X), HAlignRule.RightOfSibling, _buttonGraphic);
            _titleText.SetVAlign(VAlignRule.CenterInContainer, this);
            _titleText.SetAvailableWidth(GetAvailableWidth(_buttonGraphic));
            _titleText.Scale = new Vector2(1.5f);
            _titleText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
            _titleText.AddTo(this);
            // Applied last, so every child exists when its color is set.
            Activate(active);
        }

        #region Interface

        /// <summary>
        /// Requires a caption. The stored color is what Activate(true) reapplies.
        /// </summary>
        public void SetText(string text, Color color)
        {
            _textColor = color;
            _buttonText.SetText(text, color);
            _buttonText.CalculateDrawPosition(this);
        }

        public void SetTitle(string text, Color color)
        {
            _titleColor = color;
            _titleText.SetText(text, color);
            _titleText.CalculateDrawPosition(this);
        }


        /// <summary>
        /// Null checks let this run for buttons built without a caption. Enabled uses the stored
        /// colors, allows taps and draws a bevel edge; disabled grays the background and all parts
        /// and removes both taps and bevel.
        /// </summary>
        public void Activate(bool active)
        {
            if (active == true)
            {
                _basicBackgroundColor = _buttonColor;
                if (_buttonGraphic != null)
                {
                    _buttonGraphic.DrawColor = Color.White;
                }
                if (_buttonText != null)
                {
                    _buttonText.SetColor(_textColor);
                }
                if (_titleText != null)
                {
                    _titleText.SetColor(_titleColor);
                }
                _isTappable = true;
                _drawBevelEdge = true;
            }
            else
            {
                _basicBackgroundColor = Color.Gray;
                if (_buttonGraphic != null)
                {
                    _buttonGraphic.DrawColor = Color.Gray;
                }
                if (_buttonText != null)
                {
                    _buttonText.SetColor(Color.Gray);
                }
                if (_titleText != null)
                {
                    _titleText.SetColor(Color.Gray);
                }
                _isTappable = false;
                _drawBevelEdge = false;
            }
        }
        #endregion
    }
}
