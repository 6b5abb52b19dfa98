/*
 * Square tappable button: a teal 128x128 container with a bevelled edge, a centered sprite from
 * the "ui" sprite map, and an optional caption at the bottom that shrinks to fit the width. Colors
 * kept in fields let Activate and HighLight gray the button out and restore it. SetText and
 * SetGraphicName recompute the child's position after changing it.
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
    public class UIGraphicTextButton : UIContainer
    {
        private UIText _buttonText;
        private UIAnimation _buttonGraphic;
        private Color _buttonColor = Color.White;
        private Color _buttonTextColor = Color.White;

        public string StringData;
        public float FloatData;
        public int IntData;

        public string Text
        {
            // Reads the caption's text; null when the button was created without a caption.
            get { return _buttonText != null ? _buttonText.Text : null; }
        }

        public UIGraphicTextButton(ContentManager contentManager, string text, SpriteFont font, string spriteMapKey, float graphicsScale)
            : base (contentManager)
        {
            this.IsTappable = true;
            this.DrawBevelEdge = true;
            this.SetLayout(new Vector2(128, 128), FlowRule.NoFlow);
            this.SetDefaultSpacing(new Vector2(4,4), Vector2.Zero);
            this.BackgroundColor = Color.Teal;

            _buttonGraphic = new UIAnimation(_contentManager);
            _buttonGraphic.SetHAlign(HAlignRule.CenterInContainer, this);
            _buttonGraphic.SetVAlign(VAlignRule.CenterInContainer, this);
            _buttonGraphic.SetAnimName("ui", spriteMapKey);
            // graphicsScale scales only the sprite. The 128x128 size is fixed here and changed
            // only by the second constructor.
            _buttonGraphic.Scale = new Vector2(graphicsScale);
            _buttonGraphic.AddTo(this);

            _buttonTextColor = Color.White;
            if (text != null)
            {
                _buttonText = new UIText(_contentManager, text, font, _buttonTextColor);
                _buttonText.SetHAlign(HAlignRule.CenterInContainer, this);
                _buttonText.SetVAlign(VAlignRule.BottomInContainer, this);
                _buttonText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _buttonText.AddTo(this);
            }
        }

        /// <summary>
        /// Scales the whole button on top of the base constructor: buttonScale 0.5 gives a 64x64
        /// box and a sprite at half of graphicsScale. It requires a non-null text, because the
        /// caption is scaled without a null check. Child positions are recomputed after resizing.
        /// </summary>
        public UIGraphicTextButton(ContentManager contentManager, string text, SpriteFont font, string spriteMapKey, float graphicsScale, float buttonScale)
            : this(contentManager, text, font, spriteMapKey, graphicsScale)
        {
            SetSize(new Vector2(128*buttonScale));
            _buttonGraphic.Scale = new Vector2(graphicsScale*buttonScale);
            _buttonText.Scale = new Vector2(buttonScale);
            CalculateChildDrawPositions();
        }

        /// <summary>
        /// Only changes draw colors and leaves tappability as it is. False grays the caption and
        /// sprite. True restores a white sprite and the caption color last set by SetText or
        /// Activate.
        /// </summary>
        public void HighLight(bool highlighted)
        {
            if (highlighted == false)
            {
                if (_buttonText != null) _buttonText.DrawColor = Color.Gray;
                _buttonGraphic.DrawColor = Color.Gray;
            }
            else
            {
                if (_buttonText != null) _buttonText.DrawColor = _buttonTextColor;
                _buttonGraphic.DrawColor = Color.White;
            }
        }

        public void SetGraphicName(string graphicName)
        {
            _buttonGraphic.SetAnimName("ui", graphicName);
            _buttonGraphic.CalculateDrawPosition(this, null);
        }

        public void SetGraphicColor(Color color)
        {
            _buttonGraphic.DrawColor = color;
        }

        /// <summary>
        /// Needs a caption created by the constructor. The color is remembered so HighLight(true)
        /// restores it, until Activate overwrites it.
        /// </summary>
        public void SetText(string text, Color color)
        {
            _buttonTextColor = color;
            _buttonText.SetText(text, _buttonTextColor);
            _buttonText.CalculateDrawPosition(this, null);
        }

        public void SetTextColor(Color color)
        {
            _buttonText.SetColor(color);
        }

        /// <summary>
        /// Inactive grays the background, sprite and caption, stops taps, and clears both the
        /// recess and bevel edge flags. Active restores teal, white and tapping, and leaves the
        /// edge flags as they are.
        /// </summary>
        public void Activate(bool active)
        {
            if (active == true)
            {
                _basicBackgroundColor = Color.Teal;
                _buttonTextColor = Color.White;
                if (_buttonText != null) _buttonText.SetColor(_buttonTextColor);
                _buttonGraphic.DrawColor = Color.White;
                _isTappable = true;
            }
            else
            {
                _basicBackgroundColor = Color.Gray;
                _buttonTextColor = Color.Gray;
                if (_buttonText != null) _buttonText.SetColor(_buttonTextColor);
                _buttonGraphic.DrawColor = Color.Gray;
                _isTappable = false;
                _drawRecessEdge = false;
                _drawBevelEdge = false;
            }
        }

    }
}
