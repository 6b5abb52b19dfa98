/*
 * Builds an 80-unit-high purchase button with up to two text lines, a label and a price, over a
 * colored background. SetLabel and SetPrice each create, update or remove their text child, then
 * re-run the vertical layout. That layout puts both lines at top and bottom, or centers whichever
 * single line is present.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using PlatformSupport;

namespace Renlevan
{
    public class UIPurchaseButton : UIButton
    {
        SpriteFont _font;

        public UIPurchaseButton(ContentManager contentManager, string text, string priceString, SpriteFont font, float width, Color buttonColor, Color textColor, Color priceColor, bool active) : base(contentManager) 
		{
            SetSize(new Vector2(width, 80));
            SetDefaultSpacing(new Vector2(8f, 8f), new Vector2(8f, 8f));

            // The font must be stored before SetLabel and SetPrice run, because they build their
            // UIText children from it.
            _font = font;
            _buttonColor = buttonColor;

            SetLabel(text, textColor);
            SetPrice(priceString, priceColor);

            Enable(active);
		}

        public void SetButtonColor(Color buttonColor)
        {
            _buttonColor = buttonColor;
            // The color is copied into _basicBackgroundColor as well.
            _basicBackgroundColor = _buttonColor;
        }

        public void SetLabel(string text, Color color)
        {
            // The color is stored even when text is null. Null removes the caption child; any
            // other value, empty included, updates or creates it.
            _text1Color = color;

            if (text == null)
            {
                if (_buttonText1 != null)
                {
                    RemoveChild(_buttonText1);
                    _buttonText1 = null;
                }
            }
            else if(_buttonText1 != null)
            {
                _buttonText1.SetText(text, color);
            }
            else
            {
                _buttonText1 = new UIText(_contentManager, text, _font, _text1Color);
                // New lines are drawn at scale 1.5 and shrink further to fit the button's width.
                _buttonText1.Scale = new Vector2(1.5f);
                _buttonText1.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _buttonText1.AddTo(this);
            }

            SetButtonVAlign();
        }

        public void SetPrice(string priceString, Color priceColor)
        {
            // Same rules as SetLabel: null removes the price child, and the color is stored either
            // way.
            _text2Color = priceColor;
            if (priceString == null)
            {
                if (_buttonText2 != null)
                {
                    RemoveChild(_buttonText2);
                    _buttonText2 = null;
                }
            }
            else if(_buttonText2 != null)
            {
                _buttonText2.SetText(priceString, priceColor);
            }
            else
            {
                _buttonText2 = new UIText(_contentManager, priceString, _font, _text2Color);
                _buttonText2.Scale = new Vector2(1.5f);
                _buttonText2.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _buttonText2.AddTo(this);
            }

            SetButtonVAlign();
        }

        private void SetButtonVAlign()
        {
            // A line counts only when its child exists and its text is non-empty, so an empty
            // string keeps the child but is laid out as absent.
            bool text1 = (_buttonText1 != null && _buttonText1.Text != null && _buttonText1.Text.Length > 0);
            bool text2 = (_buttonText2 != null && _buttonText2.Text != null && _buttonText2.Text.Length > 0);

            // With neither line present, no alignment is changed.
            if (text1 && text2)
            {
                _buttonText1.SetVAlign(VAlignRule.TopInContainer, this);
                _buttonText1.CalculateDrawPosition(this);
                _buttonText2.SetVAlign(VAlignRule.BottomInContainer, this);
                _buttonText2.CalculateDrawPosition(this);
            }
            else if (text1 && !text2)
            {
                _buttonText1.SetVAlign(VAlignRule.CenterInContainer, this);
                _buttonText1.CalculateDrawPosition(this);
            }
            else if (!text1 && text2)
            {
                _buttonText2.SetVAlign(VAlignRule.CenterInContainer, this);
                _buttonText2.CalculateDrawPosition(this);
            }
        }

    }
}
