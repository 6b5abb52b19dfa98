using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Renlevan
{
    /// <summary>
    /// A button of the given size showing only a sprite from the "ui" sheet, centred in the box.
    /// </summary>
    public class UIGraphicButton : UIButton
    {
        public UIGraphicButton(ContentManager contentManager, string spriteMapKey, float graphicsScale, Vector2 size)
            : base(contentManager, size)
        {
            _buttonGraphic = new UIAnimation(_contentManager);
            _buttonGraphic.SetHAlign(HAlignRule.CenterInContainer, this);
            _buttonGraphic.SetVAlign(VAlignRule.CenterInContainer, this);
            _buttonGraphic.SetAnimName("ui", spriteMapKey);
            _buttonGraphic.Scale = new Vector2(graphicsScale);
            _buttonGraphic.AddTo(this);
        }
    }
}
