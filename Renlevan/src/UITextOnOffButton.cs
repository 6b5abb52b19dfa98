/*
 * A container subclass with no members beyond a pass-through constructor.
 */
using Microsoft.Xna.Framework.Content;

namespace Renlevan
{
    class UITextOnOffButton : UIContainer
    {
        public UITextOnOffButton(ContentManager contentManager) : base(contentManager)
        {
        }
    }
}
