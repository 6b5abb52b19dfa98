/*
 * Builds a square UI button holding a centered sprite animation with an optional caption beneath
 * it. The constructors lay out the children relative to the button's size. The setters then swap
 * the graphic, caption text or colors, and recompute only the affected child's position.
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
    public class UIGraphicLabelButton : UIButton
    {
        /// <summary>
        /// This assumes the button was built with a label. When the label is null, there is no
        /// caption to read.
        /// </summary>
        public string Label { get { return _buttonGraphicLabel.Text; } }

        /// <summary>
        /// The base size is 128 by 128; the caption sits 2 units above the bottom edge and shrinks
        /// to fit the width. A null label leaves _buttonGraphicLabel unset, and SetLabel and
        /// SetLabelColor then dereference null.
        /// </summary>
        public UIGraphicLabelButton(ContentManager contentManager, string label, SpriteFont font, string spriteMapKey, float graphicsScale)
            : base(contentManager)
        {

            SetSize(new Vector2(128));
            SetDefaultSpacing(new Vector2(4f, 4f), Vector2.Zero);

            _buttonGraphic = new UIAnimation(_contentManager);
            _buttonGraphic.SetHAlign(HAlignRule.CenterInContainer, this);
            _buttonGraphic.SetVAlign(VAlignRule.CenterInContainer, this);
            _buttonGraphic.SetAnimName("ui", spriteMapKey);
            _buttonGraphic.Scale = new Vector2(graphicsScale);
            _buttonGraphic.AddTo(this);

            if (label != null)
            {
                _buttonGraphicLabel = new UIText(_contentManager, label, font, _graphicLabelColor);
                _buttonGraphicLabel.SetHAlign(HAlignRule.CenterInContainer, this);
                _buttonGraphicLabel.SetVAlign(-2, VAlignRule.BottomInContainer, this);
                _buttonGraphicLabel.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _buttonGraphicLabel.AddTo(this);
            }
        }

        /// <summary>
        /// Rescales after the base layout: buttonScale 0.5 gives a 64 by 64 button with the graphic
        /// at graphicsScale times 0.5. Child positions are then recomputed for the new size.
        /// </summary>
        public UIGraphicLabelButton(ContentManager contentManager, string label, SpriteFont font, string spriteMapKey, float graphicsScale, float buttonScale)
            : this(contentManager, label, font, spriteMapKey, graphicsScale)
        {
            SetSize(new Vector2(128 * buttonScale));
            _buttonGraphic.Scale = new Vector2(graphicsScale * buttonScale);
            if (_buttonGraphicLabel != null)
                _buttonGraphicLabel.Scale = new Vector2(buttonScale);
            CalculateChildDrawPositions();
        }

        public void SetGraphic(string graphicName)
        {
            // A new animation can differ in size, so the draw position is recomputed.
            _buttonGraphic.SetAnimName("ui", graphicName);
            _buttonGraphic.CalculateDrawPosition(this);
        }

        public void SetGraphicColor(Color color)
        {
            _buttonGraphic.DrawColor = color;
        }

        public void SetLabel(string text, Color color)
        {
            // The color is kept in _graphicLabelColor as well as applied to the text.
            _graphicLabelColor = color;
            _buttonGraphicLabel.SetText(text, _graphicLabelColor);
            _buttonGraphicLabel.CalculateDrawPosition(this);
        }

        public void SetLabelColor(Color color)
        {
            _buttonGraphicLabel.SetColor(color);
        }

    }
}
