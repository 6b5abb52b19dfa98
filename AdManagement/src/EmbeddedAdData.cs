using System;
using Microsoft.Xna.Framework.Graphics;

namespace AdManagement
{
    /// <summary>
    /// An embedded promo: its picture, the page it opens and the text of its button.
    /// </summary>
    public class EmbeddedAdData
    {
        public Texture2D AdImage;
        public string AdUrl;
        public string AdButtonText;
    }
}
