/*
 * Renders a container's visible children into its own off-screen render target, then draws that
 * target as a single sprite at the container's screen position. SetLayout sizes the target and
 * rebuilds the edge-line vertices whenever the size changes. PreDraw first lets children render
 * their own targets, then binds this target and paints into it the background, the children,
 * optional recess or bevel lines and a scanline overlay. Draw blits the result only once _preDrawn
 * is set. The scroll methods write _scrollOffset, which holds the negated content position shown
 * at the window's top-left, and ResetChildrenBounds recomputes the scroll limits from the
 * outermost children.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Renlevan
{
    public class UIContainer : UICollection
    {
        #region Fields

        /// <summary>
        /// Grid dimensions default to one column by one row; SetGridSize overwrites them exactly as
        /// given, with no range check.
        /// </summary>
        private int                     _gridColumns = 1;
        private int                     _gridRows = 1;

        /// <summary>
        /// Off-screen surface the children are drawn into; it is null until SetLayout receives a
        /// non-zero size, and null again after UnloadContent.
        /// </summary>
        private RenderTarget2D          _renderTarget;

        /// <summary>
        /// Vertex-coloured effect used only for the edge lines; its World matrix is reset whenever
        /// a new target size is built.
        /// </summary>
        private BasicEffect             _basicEffect;
        /// <summary>
        /// Six line segments (twelve endpoints, drawn as a LineList) for a sunken edge: dark on the
        /// left and top, a second dark line one pixel inside each of those, and light on the right
        /// and bottom.
        /// </summary>
        private VertexPositionColor[]   _recessVertices;
        /// <summary>
        /// Four line segments for a raised edge: light on the left and top, dark on the right and
        /// bottom.
        /// </summary>
        private VertexPositionColor[]   _bevelVertices;
        #endregion

        #region Initialization
        public UIContainer(ContentManager contentManager) : base(contentManager)
        {
            // A zero translation is the identity, so children start unscrolled.
            _scrollMatrix = Matrix.CreateTranslation(Vector3.Zero);
            _drawBasicBackground = true;

            // _graphicsDevice comes from the base class and must already be set by the base
            // constructor for this effect to be created.
            _basicEffect            = new BasicEffect(_graphicsDevice);
            _basicEffect.VertexColorEnabled = true;

            // Both arrays hold default vertices until the first CreateRenderTarget call with a
            // non-zero size fills them.
            _recessVertices         = new VertexPositionColor[12];

            _bevelVertices          = new VertexPositionColor[8];
        }
        #endregion

        #region Content Management
        public override void LoadContent()
        {
            base.LoadContent();

            // The scanline textures load only if _drawRaster is already true when LoadContent
            // runs; otherwise _raster stays null and PreDraw skips the overlay.
            if (_drawRaster)
            {
                _raster                 = _contentManager.Load<Texture2D>("Graphics/Effects/raster_scanline");
                _rasterRotated          = _contentManager.Load<Texture2D>("Graphics/Effects/raster_scanline_rotated");
            }
        }

        public override void UnloadContent()
        {
            base.UnloadContent();

            // Nulling the field as well as disposing it makes the next SetLayout rebuild the
            // target even at an unchanged size, because CreateRenderTarget rebuilds whenever no
            // target exists.
            if (_renderTarget != null)
            {
                _renderTarget.Dispose();
                _renderTarget       = null;
            }
        }
        #endregion

        #region Methods
        public override void SetLayout(Vector2 size, FlowRule flowRule)
        {
            // Children are positioned in the render target's own space, so the container's inner
            // top-left is the origin; the screen offset is applied only in Draw.
            _drawSize               = CreateRenderTarget(size);
            _topLeftOfContainer     = Vector2.Zero;

            // The base sees the size CreateRenderTarget returned: the requested size, or the
            // previous _drawSize when a zero size was passed.
            base.SetLayout(_drawSize, flowRule);
        }

        /// <summary>
        /// Returns the size the container now has. For (200, 100) with no target yet, a 200x100
        /// target is built and (200, 100) returned; a later call with (0, 0) changes nothing and
        /// returns the stored _drawSize.
        /// </summary>
        private Vector2 CreateRenderTarget(Vector2 newSize)
        {
            Vector2 returnSize          = _drawSize;

            PresentationParameters displayInfo  = _graphicsDevice.PresentationParameters;

            // The target is rebuilt only when the size really changes or no target exists, so
            // repeated layout calls at one size cost nothing.
            if (!newSize.Equals(Vector2.Zero) && (_renderTarget == null || !newSize.Equals(_drawSize)))
            {
                returnSize              = newSize;

                DepthFormat depthBuffer = new DepthFormat();
                // The depth format, back-buffer format and multisample count are copied from the
                // back buffer, so the target matches the screen's formats.
                depthBuffer             = displayInfo.DepthStencilFormat;

                // Float sizes are truncated to whole pixels. With DiscardContents the contents are
                // not kept once the target is unbound, so PreDraw must repaint it fully each time,
                // which it does after Clear.
                _renderTarget           = new RenderTarget2D(_graphicsDevice, (int)returnSize.X, (int)returnSize.Y, false, 
                                                             displayInfo.BackBufferFormat,  depthBuffer, displayInfo.MultiSampleCount,  RenderTargetUsage.DiscardContents);

                // Maps pixel coordinates to clip space with y pointing down (top 0, bottom at the
                // height), so the vertices below are given in target pixels; in a 200x100 target,
                // (199, 99) is the bottom-right pixel.
                _basicEffect.World      = Matrix.CreateOrthographicOffCenter(0, returnSize.X, returnSize.Y, 0, 0, 1);

                // Consecutive pairs form the segments, and the far lines sit at size minus one so
                // they fall on the last pixel row and column inside the target.
                _recessVertices[0] = new VertexPositionColor(new Vector3(0, returnSize.Y - 2, 0), Color.Black * 0.5f); //vertex 0                                                                                      
                _recessVertices[1] = new VertexPositionColor(new Vector3(0, 0, 0), Color.Black * 0.5f);
                _recessVertices[2] = new VertexPositionColor(new Vector3(0, 0, 0), Color.Black * 0.5f);
                _recessVertices[3] = new VertexPositionColor(new Vector3(returnSize.X - 2, 0, 0), Color.Black * 0.5f);
                _recessVertices[4] = new VertexPositionColor(new Vector3(returnSize.X - 1, 1, 0), Color.White * 0.3f);
                _recessVertices[5] = new VertexPositionColor(new Vector3(returnSize.X - 1, returnSize.Y - 1, 0), Color.White * 0.3f);
                _recessVertices[6] = new VertexPositionColor(new Vector3(returnSize.X - 1, returnSize.Y - 1, 0), Color.White * 0.3f);
                _recessVertices[7] = new VertexPositionColor(new Vector3(1, returnSize.Y - 1, 0), Color.White * 0.3f);
                _recessVertices[8] = new VertexPositionColor(new Vector3(1, returnSize.Y - 2, 0), Color.Black * 0.5f);
                _recessVertices[9] = new VertexPositionColor(new Vector3(1, 1, 0), Color.Black * 0.5f);
                _recessVertices[10] = new VertexPositionColor(new Vector3(1, 1, 0), Color.Black * 0.5f);
                _recessVertices[11] = new VertexPositionColor(new Vector3(returnSize.X - 3, 1, 0), Color.Black * 0.5f);

                // Same outer outline as the recess vertices, with the shading reversed and no
                // inner lines.
                _bevelVertices[0] = new VertexPositionColor(new Vector3(0, returnSize.Y - 2, 0), Color.White * 0.2f); //vertex 0
                _bevelVertices[1] = new VertexPositionColor(new Vector3(0, 0, 0), Color.White * 0.2f);
                _bevelVertices[2] = new VertexPositionColor(new Vector3(0, 0, 0), Color.White * 0.3f);
                _bevelVertices[3] = new VertexPositionColor(new Vector3(returnSize.X - 2, 0, 0), Color.White * 0.3f);
                _bevelVertices[4] = new VertexPositionColor(new Vector3(returnSize.X - 1, 1, 0), Color.Black * 0.5f);
                _bevelVertices[5] = new VertexPositionColor(new Vector3(returnSize.X - 1, returnSize.Y - 1, 0), Color.Black * 0.5f);
                _bevelVertices[6] = new VertexPositionColor(new Vector3(returnSize.X - 1, returnSize.Y - 1, 0), Color.Black * 0.5f);
                _bevelVertices[7] = new VertexPositionColor(new Vector3(1, returnSize.Y - 1, 0), Color.Black * 0.5f);
            }

            return returnSize;
        }

        public void SetGridSize(int columns, int rows)
        {
            _gridColumns            = columns;
            _gridRows               = rows;
        }
        #endregion

        #region Handle Scrolling
        /// <summary>
        /// Recomputes the scroll limits after the base has updated the outermost children; on any
        /// side with no child, the limit falls back to 0.
        /// </summary>
        public override void ResetChildrenBounds(UIComponent newChild, UIComponent removedChild)
        {
            base.ResetChildrenBounds(newChild, removedChild);

            if (_horizontalScrollAllowed)
            {
                if (_wrapAroundScrollAllowed)
                {
                    _scrollMin.X    = _leftMostChild != null ? _leftMostChild.LeftEdgeOfSibling - InsideLeft - _padding.X : 0;
                    // The max with 0 keeps the upper limit non-negative, so content narrower than
                    // the window gets no positive range. Example: right edge 500, InsideRight 300
                    // and padding 8 give 208.
                    _scrollMax.X    = _rightMostChild != null ? MathHelper.Max(0, _rightMostChild.RightEdgeOfSibling - InsideRight + _padding.X) : 0;
                }
                else
                {
                    _scrollMin.X    = _leftMostChild != null ? _leftMostChild.LeftEdgeOfSibling - InsideLeft - _padding.X : 0;
                    _scrollMax.X    = _rightMostChild != null ? MathHelper.Max(0, _rightMostChild.RightEdgeOfSibling - InsideRight + _padding.X) : 0;
                }
            }

            if (_verticalScrollAllowed)
            {
                if (_wrapAroundScrollAllowed)
                {
                    // In wrap-around mode the lower limit lies a full window height above the top
                    // child's edge, and the upper limit is the bottom child's edge, with no inside
                    // or padding terms.
                    _scrollMin.Y    = _topMostChild != null ? _topMostChild.TopEdgeOfSibling - _drawSize.Y : 0;
                    _scrollMax.Y    = _bottomMostChild != null ? MathHelper.Max(0, _bottomMostChild.BottomEdgeOfSibling) : 0;
                } 
                else
                {
                    _scrollMin.Y    = _topMostChild != null ? _topMostChild.TopEdgeOfSibling - InsideTop - _padding.Y : 0;
                    _scrollMax.Y    = _bottomMostChild != null ? MathHelper.Max(0, _bottomMostChild.BottomEdgeOfSibling - InsideBottom + _padding.Y) : 0;
                }
            }
        }

        /// <summary>
        /// Offsets are the negated content position, so placing the child's top edge at the window
        /// top means an offset of minus that edge. The result is not clamped to the scroll limits,
        /// and nothing happens when vertical scrolling is off.
        /// </summary>
        public void ScrollChildToTop(UIComponent scrollChild)
        {
            if (_verticalScrollAllowed)
            {
                _scrollOffset.Y     = -scrollChild.TopEdgeOfSibling;
            } 
        }

        /// <summary>
        /// Out-of-range indices are ignored rather than thrown.
        /// </summary>
        public void ScrollChildToTop(int childIndex)
        {
            if (childIndex >= 0 && childIndex < _childList.Count)
            {
                ScrollChildToTop(_childList[childIndex]);
            }
        }

        /// <summary>
        /// Vertical scrolling takes precedence: when it is allowed, the horizontal offset is never
        /// adjusted. A child above the window snaps its top to the window top; a child below it
        /// scrolls just far enough to show its bottom edge.
        /// </summary>
        public void ScrollChildToVisible(UIComponent scrollChild)
        {
            if (_verticalScrollAllowed)
            {
                // Example: offset -100 and height 300 give a window of 100..400; a child spanning
                // 380..450 sticks out past the bottom by 50, so the offset becomes -150 and the
                // window 150..450.
                float topOfWindow   = -_scrollOffset.Y;
                float bottomOfWindow = -_scrollOffset.Y + _drawSize.Y;
    
                if (scrollChild.TopEdgeOfSibling < topOfWindow)
                {
                    _scrollOffset.Y = -scrollChild.TopEdgeOfSibling;
                } 
                else if (scrollChild.BottomEdgeOfSibling > bottomOfWindow)
                {
                    _scrollOffset.Y -= (scrollChild.BottomEdgeOfSibling - bottomOfWindow);
                }
            } 
            else if (_horizontalScrollAllowed)
            {
                // Same rule along x, using the window width.
                float leftOfWindow  = -_scrollOffset.X;
                float rightOfWindow = -_scrollOffset.X + _drawSize.X;
                
                if (scrollChild.LeftEdgeOfSibling < leftOfWindow)
                {
                    _scrollOffset.X = -scrollChild.LeftEdgeOfSibling;
                } 
                else if (scrollChild.RightEdgeOfSibling > rightOfWindow)
                {
                    _scrollOffset.X -= (scrollChild.RightEdgeOfSibling - rightOfWindow);
                }
            }
        }

        public void ScrollChildToVisible(int childIndex)
        {
            // The index is clamped to the list's range, so 7 with five children scrolls to the
            // last child and -1 to the first.
            ScrollChildToVisible(_childList[MathHelper.Clamp(childIndex, 0, _childList.Count - 1)]);
        }

        /// <summary>
        /// Takes a content position and stores its negation, the same sign convention the
        /// ScrollChildTo methods use.
        /// </summary>
        public void ScrollToX(float x)
        {
            _scrollOffset.X         = -x;
        }

        public void ScrollToY(float y)
        {
            _scrollOffset.Y         = -y;
        }
        #endregion

        #region Drawing
        public override void PreDraw(SpriteBatch spriteBatch, float transitionAlpha, Vector2 collectionOffset)
        {
            // The parent's offset is not passed on, because everything here is drawn in the
            // target's own coordinates and placed on screen in Draw.
            base.PreDraw(spriteBatch, transitionAlpha, Vector2.Zero);

            // Children's PreDraw runs before this target is bound, because child containers bind
            // their own targets there; run afterwards, they would leave the device pointing at
            // their target and the draws below would land there. The list is locked for each pass.
            lock (_childList)
            {
                for (int i = 0; i < _childList.Count; ++i)
                {
                    if (_childList[i].IsVisible)
                    {
                        _childList[i].PreDraw(spriteBatch, transitionAlpha, Vector2.Zero);
                    }
                }
            }

            spriteBatch.GraphicsDevice.SetRenderTarget(_renderTarget); 
            // A transparent clear lets areas with no background or children show whatever lies
            // behind the container once the target is blitted.
            spriteBatch.GraphicsDevice.Clear(Color.Transparent);
            DrawBasicBackground(spriteBatch, _boundsOfContainer);

            lock (_childList)
            {
                for (int i = 0; i < _childList.Count; ++i)
                {
                    if (_childList[i].IsVisible)
                    {
                        // Children get _scrollMatrix, so scrolling moves them inside the target
                        // while the background and edge lines stay fixed.
                        _childList[i].Draw(spriteBatch, _scrollMatrix, transitionAlpha, Vector2.Zero);
                    }
                }
            }

            if (_drawRecessEdge)
            {
                // Applying the pass binds the vertex-colour effect and its pixel-space World
                // matrix; a LineList needs half the vertex count as its primitive count, giving
                // six lines here and four for the bevel.
                _basicEffect.CurrentTechnique.Passes[0].Apply();
                spriteBatch.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, _recessVertices, 0, _recessVertices.Length / 2);
            }

            if (_drawBevelEdge)
            {
                _basicEffect.CurrentTechnique.Passes[0].Apply();
                spriteBatch.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, _bevelVertices, 0, _bevelVertices.Length / 2);
            }

            if (_drawRaster && _raster != null)
            {
                // Each sum is an overall orientation alpha, so the plain scanline texture shows in
                // portrait and the rotated one in landscape, cross-fading as the alphas change.
                float cachedDrawPortraitAlpha       = _sensorManager.GetDrawPortraitUpAlpha() + _sensorManager.GetDrawPortraitDownAlpha();
                float cachedDrawLandscapeAlpha      = _sensorManager.GetDrawLandscapeLeftAlpha() + _sensorManager.GetDrawLandscapeRightAlpha();

                // LinearWrap makes each texture repeat across a source rectangle as large as the
                // whole target. The scale of 2 doubles the scanline size, and each overlay is 40%
                // black times its orientation alpha.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.LinearWrap, DepthStencilState.Default, RasterizerState.CullNone);
                spriteBatch.Draw(_raster, Vector2.Zero, _renderTarget.Bounds, Color.Black * 0.4f * cachedDrawPortraitAlpha, 0, Vector2.Zero, 2f, SpriteEffects.None, 0);
                spriteBatch.Draw(_rasterRotated, Vector2.Zero, _renderTarget.Bounds, Color.Black * 0.4f * cachedDrawLandscapeAlpha, 0, Vector2.Zero, 2f, SpriteEffects.None, 0);
                spriteBatch.End();
            }
        }

        public override void Draw(SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset)
        {
            // Draw only blits the target; its contents come from PreDraw, so the blit waits on
            // _preDrawn.
            if (_preDrawn)
            {
                base.Draw(spriteBatch, matrix, transitionAlpha, Vector2.Zero);

                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, null, null, null, null, matrix);
                // The screen position adds the phased position, the caller's offset and the effect
                // offset. The tint multiplies effect colour, transition alpha and effect alpha;
                // rotation adds the base and effect values, and scale multiplies them.
                spriteBatch.Draw(_renderTarget, _positionPhaser.CurrentVector2 + collectionOffset + _effectPosition, _renderTarget.Bounds, _effectColor * transitionAlpha * _effectAlpha, 
                                 _effectRotation + _rotation, _drawOrigin, _scale * _effectScale, SpriteEffects.None, 0.5f);
                spriteBatch.End();
            }
        }
        #endregion
    }
}
