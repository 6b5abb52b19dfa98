/*
 * A tappable container drawn with a bevelled teal background that can hold a graphic, a graphic
 * label and two texts. Enable switches between the colors kept in the color fields and an
 * all-gray, untappable look. Select swaps the bevel for a recessed edge and tints the label and
 * texts turquoise. Subclasses fill in the child fields and colors, then call Enable to apply them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan
{
    public class UIButton : UIContainer
    {
        protected UIAnimation _buttonGraphic;
        protected UIText _buttonGraphicLabel;
        protected UIText _buttonText1;
        protected UIText _buttonText2;

        /// <summary>
        /// Becomes the background again on Enable(true), so subclasses set it before calling
        /// Enable.
        /// </summary>
        protected Color _buttonColor = Color.Teal;
        protected Color _graphicColor = Color.White;
        protected Color _graphicLabelColor = Color.White;
        protected Color _text1Color = Color.White;
        protected Color _text2Color = Color.White;

        protected bool _enabled = true;
        protected bool _selected;

        /// <summary>
        /// Not read anywhere in this class; callers can keep their own values on the button.
        /// </summary>
        public int IntData;
        public float FloatData;
        public string StringData;

        public UIButton(ContentManager contentManager)
            : base(contentManager)
        {
            IsTappable = true;
            DrawBevelEdge = true;
            BackgroundColor = Color.Teal;
            SetDefaultSpacing(new Vector2(4), Vector2.Zero);
        }

        /// <summary>
        /// Sized after the other constructor has applied the default look and spacing.
        /// </summary>
        public UIButton(ContentManager contentManager, Vector2 size)
            : this(contentManager)
        {
            SetSize(size);
        }

        public virtual void Enable(bool enabled)
        {
            // Enabling turns off the recessed edge, so a selected look is lost and has to be
            // reapplied with Select.
            if (enabled)
            {
                _enabled = true;
                _isTappable = true;
                _drawRecessEdge = false;
                _drawBevelEdge = true;
                _basicBackgroundColor = _buttonColor;

                if (_buttonGraphic != null)
                {
                    _buttonGraphic.DrawColor = _graphicColor;
                }
                if (_buttonGraphicLabel != null)
                {
                    _buttonGraphicLabel.SetColor(_graphicLabelColor);
                }
                if (_buttonText1 != null)
                {
                    _buttonText1.DrawColor = _text1Color;
                }
                if (_buttonText2 != null)
                {
                    _buttonText2.DrawColor = _text2Color;
                }
            }
            else
            {
                // Disabling removes both edges and grays every child that exists; null children
                // are skipped in every branch.
                _enabled = false;
                _isTappable = false;
                _drawRecessEdge = false;
                _drawBevelEdge = false;
                _basicBackgroundColor = Color.Gray;

                if (_buttonGraphic != null)
                {
                    _buttonGraphic.DrawColor = Color.Gray;
                }
                if (_buttonGraphicLabel != null)
                {
                    _buttonGraphicLabel.SetColor(Color.Gray);
                }
                if (_buttonText1 != null)
                {
                    _buttonText1.DrawColor = Color.Gray;
                }
                if (_buttonText2 != null)
                {
                    _buttonText2.DrawColor = Color.Gray;
                }
            }
        }

        public virtual void Select(bool selected)
        {
            // Ignored while disabled, so a disabled button keeps its gray look. The button
            // graphic's color is not changed in either branch.
            if (_enabled)
            {
                if (selected)
                {
                    _drawBevelEdge = false;
                    _drawRecessEdge = true;

                    if (_buttonGraphicLabel != null)
                    {
                        _buttonGraphicLabel.DrawColor = Color.Turquoise;
                    }
                    if (_buttonText1 != null)
                    {
                        _buttonText1.DrawColor = Color.Turquoise;
                    }
                    if (_buttonText2 != null)
                    {
                        _buttonText2.DrawColor = Color.Turquoise;
                    }
                }
                else
                {
                    _drawBevelEdge = true;
                    _drawRecessEdge = false;

                    if (_buttonGraphicLabel != null)
                    {
                        _buttonGraphicLabel.DrawColor = _graphicColor;
                    }
                    if (_buttonText1 != null)
                    {
                        _buttonText1.DrawColor = _text1Color;
                    }
                    if (_buttonText2 != null)
                    {
                        _buttonText2.DrawColor = _text2Color;
                    }
                }
            }
        }
    }
}
