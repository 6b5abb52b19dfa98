/*
 * The top-level boundary, sized and placed to match the camera's display bounds in native
 * coordinates, with a fixed size and no flow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class UIRoot : UIBoundary
    {
        public UIRoot(ContentManager contentManager) : base(contentManager)
        {
            Rectangle screenCameraRectangle = _camera.GetDisplayBoundsAsNative();
            _isRoot = true;

            _drawSize = new Vector2(screenCameraRectangle.Width, screenCameraRectangle.Height);
            _drawOffset = Vector2.Zero;
            // Origin and position are both the centre: an 800x480 display gives (400, 240) for
            // each.
            _drawOrigin = _drawSize * 0.5f;

            _positionInParent = _drawSize * 0.5f;
            _topLeftInParent = new Vector2(screenCameraRectangle.X, screenCameraRectangle.Y);
            _centerInParent = _positionInParent;
            _bottomRightInParent = new Vector2(screenCameraRectangle.Right, screenCameraRectangle.Bottom);
            _boundsInParent = screenCameraRectangle;

            _dynamicSizeAllowed = false;
            SetLayout(_drawSize, FlowRule.NoFlow);
        }

        /// <summary>
        /// Does nothing, so a layout pass never moves or resizes the root.
        /// </summary>
        public override void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild, int positionTransitionTime = 0)
        {
        }
    }
}
