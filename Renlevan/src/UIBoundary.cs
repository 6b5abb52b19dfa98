/*
 * Acts as a layout region whose size is set directly or, when dynamic sizing is allowed, grows
 * around its children plus padding. It passes loading, unloading, pre-draw and draw on to each
 * child. Both itself and its children get its own top-left as the offset in place of the offset it
 * received. Its plain background is switched off by default.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class UIBoundary : UICollection
    {
        public UIBoundary(ContentManager contentManager)
            : base(contentManager)
        {
            _drawBasicBackground = false;
        }

        public override void SetLayout(Vector2 size, FlowRule flowRule)
        {
            _drawSize = size;
            _topLeftOfContainer = Vector2.Zero;
            base.SetLayout(size, flowRule);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The parent's content loads before the children's.
            foreach (UIComponent component in _childList)
            {
                component.LoadContent();
            }
        }

        public override void UnloadContent()
        {
            // Children unload before the base, the reverse of the loading order.
            foreach (UIComponent component in _childList)
            {
                component.UnloadContent();
            }
            base.UnloadContent();
        }

        public override void ResetChildrenBounds(UIComponent newChild, UIComponent removedChild)
        {
            base.ResetChildrenBounds(newChild, removedChild);

            if (_dynamicSizeAllowed)
            {
                // Padding widens the box on each side: a leftmost child edge at 10 with padding 4
                // puts the left edge at 6, and the right and bottom edges move outward the same
                // way.
                _topLeftInParent = new Vector2(_leftMostChild.LeftEdgeOfSibling - _padding.X, _topMostChild.TopEdgeOfSibling - _padding.Y);
                _bottomRightInParent = new Vector2(_rightMostChild.RightEdgeOfSibling + _padding.X, _bottomMostChild.BottomEdgeOfSibling + _padding.Y);
            }
        }

        public override void PreDraw(SpriteBatch spriteBatch, float transitionAlpha, Vector2 collectionOffset)
        {
            base.PreDraw(spriteBatch, transitionAlpha, _topLeftInParent);

            foreach (UIComponent component in _childList)
            {
                component.PreDraw(spriteBatch, transitionAlpha, _topLeftInParent);
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset)
        {
            if (_preDrawn)
            {
                base.Draw(spriteBatch, matrix, transitionAlpha, _topLeftInParent);

                // The background rectangle starts at this component's own left and top edges and
                // spans its draw size.
                Rectangle backgroundBounds = new Rectangle((int)LeftEdgeOfSibling, (int)TopEdgeOfSibling,
                    (int)_drawSize.X, (int)_drawSize.Y);

                DrawBasicBackground(spriteBatch, backgroundBounds);

                // Children are drawn after the background call, in list order.
                foreach (UIComponent component in _childList)
                {
                    component.Draw(spriteBatch, matrix, transitionAlpha, _topLeftInParent);
                }
            }
        }
    }
}
