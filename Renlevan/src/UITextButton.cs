/*
 * A button whose only child is a centred text label at scale 1.5, fitted to the width. The given
 * color becomes the enabled background, and the active flag selects the enabled or the gray
 * styling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class UITextButton : UIButton
    {
        private Color _buttonTextColor = Color.White;

        public string Text
        {
            get { return _buttonText1.Text; }
        }

        public UITextButton(ContentManager contentManager, string text, SpriteFont font, float width, float height, Color buttonColor, bool active)
            : base(contentManager)
        {
            SetSize(new Vector2(width, height));
            SetDefaultSpacing(new Vector2(8, 8), new Vector2(8));
            _buttonColor = buttonColor;

            _buttonText1 = new UIText(_contentManager, text, font, Color.White);
            _buttonText1.Scale = new Vector2(1.5f);
            _buttonText1.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
            _buttonText1.SetHAlign(HAlignRule.CenterInContainer, this);
            _buttonText1.SetVAlign(VAlignRule.CenterInContainer, this);
            AddChild(_buttonText1);

            // Called last so the colors apply to the text child created above.
            Enable(active);
        }

        public void SetLabel(string text)
        {
            // Reset to 1.5 first so a scale set for earlier text does not carry over into the new
            // layout.
            _buttonText1.Scale = new Vector2(1.5f);
            _buttonText1.SetText(text);
            _buttonText1.CalculateDrawPosition(this, null);
        }
    }
}
