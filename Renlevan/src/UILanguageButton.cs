/*
 * A graphic-label button fixed at graphics scale 1.5 that also carries a culture identifier, "en"
 * by default, for callers to set and read.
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
    public class UILanguageButton : UIGraphicLabelButton
    {
        public string CultureID = "en";

        public UILanguageButton(ContentManager contentManager, string text, SpriteFont font, string spriteMapKey)
            : base(contentManager, text, font, spriteMapKey, 1.5f)
        {
        }
    }
}
