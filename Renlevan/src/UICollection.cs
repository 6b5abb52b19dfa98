#region File Description
//-----------------------------------------------------------------------------
// UICollection.cs
//
// This is the base class of all container widgets.
//-----------------------------------------------------------------------------
#endregion

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;//keep!
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan
{
	// This abstract baseclass is for any UI widget you want to function as a container,
	// holding any number of other widgets (including sub containers) and organizing them
	// according to their alignment rules and Flow rule. Deriving classes can be things
	// like a dialog box with background, or a bordered, scrollable frame containing a menu (scrollary container).
	public abstract class UICollection : UIComponent
	{
		#region Fields

		protected List<UIComponent> _childList;
		protected FlowRule _collectionFlow;
		protected Point _gridSize = Point.Zero;
		protected Vector2 _padding = Vector2.Zero;
		protected Vector2 _spacing = Vector2.Zero;

		protected bool _dynamicSizeAllowed;
		protected bool _horizontalScrollAllowed;
		protected bool _verticalScrollAllowed;
		protected bool _wrapAroundScrollAllowed;
		protected bool _dragOngoing;
		protected int _autoScrollSpeed;
		private int _autoScrollElapsed;
		private int _autoScrollDelay;
		protected Matrix _scrollMatrix;
		protected Phaser _flickVelocity;

		protected UIComponent _topMostChild;
		protected UIComponent _bottomMostChild;
		protected UIComponent _leftMostChild;
		protected UIComponent _rightMostChild;

		protected Texture2D _basicBackground;
		protected Color _basicBackgroundColor = Color.Teal;
		protected bool _drawBasicBackground;

		protected Texture2D _raster;
		protected Texture2D _rasterRotated;
		protected bool _drawRaster;
		protected bool _drawBevelEdge;
		protected bool _drawRecessEdge;

		protected PrimitiveBatch _primitiveBatch;

		#endregion

		#region Properties

		public Vector2 Padding
		{
			get { return _padding; }
		}

		public Vector2 Spacing
		{
			get { return _spacing; }
		}

		public FlowRule CollectionFlow
		{
			get { return _collectionFlow; }
		}

		public Color BackgroundColor
		{ 
			set
			{ 
				_basicBackgroundColor = value;
			}
		}

		public bool DrawRaster
		{
			set { _drawRaster = value; }
		}

		public bool DrawBevelEdge
		{
			set { _drawBevelEdge = value; }
		}

		public bool DrawRecessEdge
		{
			set { _drawRecessEdge = value; }
		}

		public bool DynamicSizeAllowed
		{
			get { return _dynamicSizeAllowed; }
			set { _dynamicSizeAllowed = value; }
		}

		public bool HorizontalScrollAllowed
		{
			get { return _horizontalScrollAllowed; }
			set { _horizontalScrollAllowed = value; }
		}

		public bool VerticalScrollAllowed
		{
			get { return _verticalScrollAllowed; }
			set { _verticalScrollAllowed = value; }
		}

		public bool WrapAroundScrollAllowed
		{
			get { return _wrapAroundScrollAllowed; }
			set { _wrapAroundScrollAllowed = value; }
		}

		public int AutoScrollSpeed
		{
			get { return _autoScrollSpeed; }
			set { _autoScrollSpeed = value; }
		}

		public int AutoScrollDelay
		{
			get { return _autoScrollDelay; }
			set { _autoScrollDelay = value; }
		}

		#endregion

		public UICollection(ContentManager contentManager)
			: base(contentManager)
		{
			_childList = new List<UIComponent>();
			_flickVelocity = new Phaser();
			_flickVelocity.StartVector2Phaser(0, Vector2.Zero, Vector2.Zero, Phaser.PhaseFunction.Linear);

			_primitiveBatch = new PrimitiveBatch(_graphicsDevice);
		}

		// UICollection and all components in it need to load content from disk.
		public override void LoadContent()
		{
			base.LoadContent();

			lock (_childList)
			{
				foreach (UIComponent child in _childList)
					child.LoadContent();
			}
		}

		// UICollection and all components in it need to unload their graphics content.
		public override void UnloadContent()
		{
			lock (_childList)
			{
				foreach (UIComponent child in _childList)
					child.UnloadContent();
			}

			base.UnloadContent();
		}

		// Sets the basic dimensions and flow rule.
		// IMPORTANT: Container must include missing 1 pixel offset for border drawn at top and left of container.
		public virtual void SetLayout(Vector2 size, FlowRule flowRule)
		{
			_collectionFlow = flowRule;

			// Derived bounds come from the current position and the requested size, which is
			// stored as the draw size.
			_drawSize = size;
			_centerOfContainer = _topLeftOfContainer + _drawSize * 0.5f;
			_bottomRightOfContainer = _topLeftOfContainer + _drawSize;
			_boundsOfContainer = new Rectangle((int)_topLeftOfContainer.X, (int)_topLeftOfContainer.Y, (int)_drawSize.X, (int)_drawSize.Y);

			Color color = Color.White * 0.5f;

			// A 1x1 white texture at half alpha. DrawBasicBackground stretches it over the bounds
			// and tints it with the background color, so the result is the tint at half opacity.
			_basicBackground = new Texture2D(_graphicsDevice, 1, 1, false, SurfaceFormat.Color);
			_basicBackground.SetData(new Color[] { color });
		}

        // Set requested size of container to (size.X, size.Y)
		// Usually you'd call this to set the size befire adding subobjects.
		public virtual void SetSize(Vector2 size)
		{
			SetLayout(size, FlowRule.NoFlow);
		}

		// When set to a flow rule, the collection will use a set of alignment rules to place both itself
		// in its parent container (if there is one), and to arrange its children starting at its inner edge,
		// going by preference vertically or horizontally using the prescribed vertical or horizontal spacing in between.
		public virtual void SetFlow(FlowRule flowRule)
		{
			_collectionFlow = flowRule;
		}

		// Returns horizontal space left given the two children and defualt padding and spacing for this container.
		public virtual float GetAvailableWidth(UIComponent leftChild = null, UIComponent rightChild = null)
		{
			// A null neighbour means the container edge with padding; a real neighbour means its
			// edge with spacing. A negative result means the space is already overfilled.
			float leftInnerLimit = (leftChild == null ? InsideLeft + _padding.X : leftChild.RightEdgeOfSibling + _spacing.X);
			float rightInnerLimit = (rightChild == null ? InsideRight - _padding.X : rightChild.LeftEdgeOfSibling - _spacing.X);
			float availableWidth = rightInnerLimit - leftInnerLimit;

			return availableWidth;
		}

		// Returns vertical space available given the two children and default padding and spacing in this container.
		public virtual float GetAvailableHeight(UIComponent topChild, UIComponent bottomChild)
		{
			float topInnerLimit = (topChild == null ? InsideTop + _padding.Y : topChild.BottomEdgeOfSibling + _spacing.Y);
			float bottomInnerLimit = (bottomChild == null ? InsideBottom - _padding.Y : bottomChild.TopEdgeOfSibling - _spacing.Y);
			float availableHeight = bottomInnerLimit - topInnerLimit;

			return availableHeight;
		}

		// Sets default padding and spacing before and after the containers children.
		public void SetDefaultSpacing(Vector2 edgePadding, Vector2 childSpacing)
		{
			_padding = edgePadding;
			_spacing = childSpacing;
		}

		public virtual UIComponent GetChild(int index)
		{
			UIComponent child = null;

			if (index >= 0 && index < _childList.Count)
				child = _childList[index];

			return child;
		}

		// Adds a new subobject to the back of the collection.
		public virtual void AddChild(UIComponent newChild)
		{
			int index = _childList.Count;
			AddChild(newChild, index);
		}

		// Inserts a new subobject into the collection at a prescribed index
		// and sets the alignment of itself and its siblings accordingly (if collection has a Flow rule selected)
		// and recalculates their draw positions.
		// (To add a child somewhere in the middle of the list, use this method.)
		public virtual void AddChild(UIComponent newChild, int index)
		{
			lock (_childList)
			{
				// An index past either end is clamped, so a child is always placed, at the front
				// or the back.
				int ix = MathHelper.Clamp(index, 0, _childList.Count);
				if (ix == _childList.Count)
					_childList.Add(newChild);
				else
					_childList.Insert(ix, newChild);

				UpdateChildAlignmentInFlow(ix);
				// The old occupant of ix now sits at ix + 1 and must be re-anchored to the new
				// child; for an append this index is past the end and does nothing.
				UpdateChildAlignmentInFlow(ix + 1);		// In case we inserted it somewhere in the middle, update siblings that followed the child inserted (if any) as well, according to the collection flow.

				// Content loads before positions are worked out, as placement may depend on the
				// child's loaded size.
				newChild.LoadContent();

				CalculateChildDrawPositions(ix);	// Recalculate the draw positions of this child and any sibling following it (if they have any dependencies that points to this child)

				// Recalculate the bounds to see if this new child changes in any way
				ResetChildrenBounds(newChild, null);
			}
		}

		// Removes a child at the prescribed index 
		// and recalculates alignment for siblings following it.
		public void RemoveChild(int index)
		{
			// Clamping keeps a negative index at zero, but an index equal to Count still passes
			// the clamp and goes past the last element.
			int ix = MathHelper.Clamp(index, 0, _childList.Count);
			UIComponent child = _childList[ix];

			RemoveChild(child);
		}

		// Removes child given and sets alignment of siblings that followed it (if any)
		// according to collection flow and recalculates their draw positions.
		public virtual void RemoveChild(UIComponent removeChild)
		{
			lock (_childList)
			{
				int ix = _childList.IndexOf(removeChild);

				if (ix >= 0 && ix < _childList.Count)
				{
					_childList.Remove(removeChild);

					// After removal the child that followed now sits at ix and needs a new anchor,
					// either to its new previous sibling or to the container when ix is 0.
					UpdateChildAlignmentInFlow(ix);

					CalculateChildDrawPositions(ix);	// Recalculate the draw positions of this child and any sibling following it (if they have any dependencies that points to this child)

					// Recalculate the bounds to see if this new child changes in any way
					ResetChildrenBounds(null, removeChild);
				}
			}
		}

		// Removes all children from this collection.
		// recursive: Set to true to destroy children of children recursively.
		public override void RemoveAllChildren(bool recursive)
		{
			lock (_childList)
			{
				if (recursive == true)
				{
					for (int i = 0; i < _childList.Count; i++)
						_childList[i].RemoveAllChildren(true);
				}

				_childList.Clear();

				// Extremes and scroll are cleared with the list, so ResizeToChildBounds must not
				// be called until a child has been added again.
				_topMostChild = null;
				_bottomMostChild = null;
				_leftMostChild = null;
				_rightMostChild = null;

				_scrollOffset = Vector2.Zero;
				_scrollMatrix = Matrix.Identity;
			}
		}

		// Ensures that children are aligned according to this collections flow rules.
		private void UpdateChildAlignmentInFlow(int childIndex)
		{
			if (childIndex >= 0 && childIndex < _childList.Count)
			{
				UIComponent child = _childList[childIndex];

				// Important: Child index 0 always requires an absolute alignment, even when adding children to an already populated collection.
				if (childIndex == 0)
				{
					switch (_collectionFlow)
					{
						case FlowRule.NoFlow:
							break;

						case FlowRule.HorizontalListFlow:
							child.SetHAlign(child.DrawOffset.X, HAlignRule.LeftInContainer, this);
							break;

						case FlowRule.VerticalListFlow:
							child.SetVAlign(child.DrawOffset.Y, VAlignRule.TopInContainer, this);
							break;

						case FlowRule.HorizontalGridFlow:
						case FlowRule.VerticalGridFlow:
							child.SetHAlign(child.DrawOffset.X, HAlignRule.LeftInContainer, this);
							child.SetVAlign(child.DrawOffset.Y, VAlignRule.TopInContainer, this);
							break;
					}
				}
				else		// Child index > 0; Always align according to the children order that is already set up.
				{
					switch (_collectionFlow)
					{
						case FlowRule.NoFlow:
							break;

						case FlowRule.HorizontalListFlow:
							child.SetHAlign(child.DrawOffset.X, HAlignRule.RightOfSibling, _childList[childIndex - 1]);
							break;

						case FlowRule.VerticalListFlow:
							child.SetVAlign(child.DrawOffset.Y, VAlignRule.BelowSibling, _childList[childIndex - 1]);
							break;

						case FlowRule.HorizontalGridFlow:
							// Horizontal grid fills columns top to bottom. When the next child
							// would pass the container's bottom edge it starts a new column at the
							// top, to the right of the previous child; otherwise it stacks below
							// it, kept right-aligned to it.
							if (_childList[childIndex - 1].BottomEdgeOfSibling + _spacing.Y + child.DrawOffset.Y + child.DrawSize.Y > _boundsOfContainer.Bottom)
							{
								child.SetHAlign(child.DrawOffset.X, HAlignRule.RightOfSibling, _childList[childIndex - 1]);
								child.SetVAlign(child.DrawOffset.Y, VAlignRule.TopInContainer, this);
							}
							else
							{
								child.SetHAlign(child.DrawOffset.X, HAlignRule.RightInSibling, _childList[childIndex - 1]);
								child.SetVAlign(child.DrawOffset.Y, VAlignRule.BelowSibling, _childList[childIndex - 1]);
							}
							break;

						case FlowRule.VerticalGridFlow:
							// Vertical grid fills rows left to right. When the next child would
							// pass the right edge it wraps to the left edge, below the previous
							// child; otherwise it goes to its right, aligned to its top.
							if (_childList[childIndex - 1].RightEdgeOfSibling + _spacing.X + child.DrawOffset.X + child.DrawSize.X > _boundsOfContainer.Right)
							{
								child.SetHAlign(child.DrawOffset.X, HAlignRule.LeftInContainer, this);
                                child.SetVAlign(child.DrawOffset.Y, VAlignRule.BelowSibling, _childList[childIndex - 1]);
							}
							else
							{
								child.SetHAlign(child.DrawOffset.X, HAlignRule.RightOfSibling, _childList[childIndex - 1]);
								child.SetVAlign(child.DrawOffset.Y, VAlignRule.TopOfSibling, _childList[childIndex - 1]);
							}
							break;
					}
				}
			}
		}


		// Checks if bounds of this collection changed because of the child passed in.
		public virtual void ResetChildrenBounds(UIComponent newChild, UIComponent removedChild)
		{
			if (newChild != null)
			{
				CheckChildAgainstBounds(newChild);
			}

			if (removedChild != null)
			{
				// Check if removed child affected the children bounds.
				_topMostChild = (removedChild == _topMostChild ? null : _topMostChild);
				_leftMostChild = (removedChild == _leftMostChild ? null : _leftMostChild);
				_bottomMostChild = (removedChild == _bottomMostChild ? null : _bottomMostChild);
				_rightMostChild = (removedChild == _rightMostChild ? null : _rightMostChild);
				for (int i = 0; i < _childList.Count; i++)
					CheckChildAgainstBounds(_childList[i]);
			}
		}

		// Resizes this collection so that it fits tightly around the bounds of its children (given that this collection is set to DynamicResizeAllowed and has children)
		// Call this before recalculations of child positions.
		public virtual void ResizeToChildBounds(bool resizeWidth, bool resizeHeight)
		{
			float width = _drawSize.X;
			float height = _drawSize.Y;

			if (resizeWidth == true)
				width = (_rightMostChild.RightEdgeOfSibling - _leftMostChild.LeftEdgeOfSibling) + _padding.X * 2;

			if (resizeHeight == true)
				height = (_bottomMostChild.BottomEdgeOfSibling - _topMostChild.TopEdgeOfSibling) + _padding.Y * 2;

			_drawSize = new Vector2(width, height);
		}

		protected void CheckChildAgainstBounds(UIComponent child)
		{
			// Strict comparisons mean that on a tie the earlier-checked child keeps the slot.
			if (_topMostChild == null || _topMostChild.TopEdgeOfSibling > child.TopEdgeOfSibling)
				_topMostChild = child;
			if (_bottomMostChild == null || _bottomMostChild.BottomEdgeOfSibling < child.BottomEdgeOfSibling)
				_bottomMostChild = child;
			if (_leftMostChild == null || _leftMostChild.LeftEdgeOfSibling > child.LeftEdgeOfSibling)
				_leftMostChild = child;
			if (_rightMostChild == null || _rightMostChild.RightEdgeOfSibling < child.RightEdgeOfSibling)
				_rightMostChild = child;
		}

		// When a child has dynamically updated itself it should call this with a reference to itself (updatedChild).
		// The container then calls CalculateDrawPosition on that child. If this child has not been added to the list it does nothing.
		public void ChildUpdated(UIComponent updatedChild)
		{
			if (_childList.Contains(updatedChild))
				updatedChild.CalculateDrawPosition(this, null);
		}

		// Recalculates draw position in this container of each child from the index given and onwards.
		public void CalculateChildDrawPositions(int index)
		{
			CalculateChildDrawPositions(index, 0);
		}

		public void CalculateChildDrawPositions(int index, int positionTransitionTime)
		{
			int ix = MathHelper.Clamp(index, 0, _childList.Count);
			UIComponent lastChild = null;
			for (int i = ix; i < _childList.Count; i++)
			{
				// Each child is placed relative to the one placed just before it in this pass; the
				// first child at ix gets null even when ix is above zero.
				_childList[i].CalculateDrawPosition(this, lastChild, positionTransitionTime);
				lastChild = _childList[i];
			}
		}

		// Recalculates draw position in this container of each child in order.
		public void CalculateChildDrawPositions()
		{
			CalculateChildDrawPositions(0, 0);
		}

        // Update all the children in the collection and mark which of them are visible.
        public override void Update(GameTime gameTime)
		{
			base.Update(gameTime);

			HandleScroll(gameTime);

			// Children may be added or removed from another thread while this loop runs. A list
			// change raised during the walk is dropped, and visibility is brought up to date on
			// the next frame.
			try
			{
				lock (_childList)
				{
					for (int i = 0; i < _childList.Count; i++)
					{
						_childList[i].Update(gameTime);

						// Check if child is visible in this collection
						if (_childList[i].BottomEdgeOfSibling > -_scrollOffset.Y &&
							_childList[i].TopEdgeOfSibling < _boundsOfContainer.Bottom - _scrollOffset.Y)
						{
							_childList[i].IsVisible = true;
						}
						else
						{
							_childList[i].IsVisible = false;
						}
					}
				}
			}
			catch (InvalidOperationException)
			{
				// swallow... we'll get it on the next round...
			}
		}

		public override bool HandleGesture(GestureType gestureType, Vector2 startPosition, Vector2 endPosition, Vector2 delta)
		{
			bool processed = false;

			// Transform gesture to local space in collection (screen space)
			if (Rotation != 0.0f)
			{
				// Under device rotation the touch point is rotated back about the draw origin, and
				// the delta is rotated too. In landscape the drag types are swapped as well, since
				// a screen-vertical drag is then horizontal in local space.
				startPosition = Vector2.Transform(startPosition - _drawOrigin, _sensorManager.GetInverseOrientationMatrix()) + _drawOrigin;
				delta = Vector2.Transform(delta, _sensorManager.GetInverseOrientationMatrix());
				if ((_sensorManager.GetOrientation() == DeviceOrientation.LandscapeLeft) ||
					(_sensorManager.GetOrientation() == DeviceOrientation.LandscapeRight))
				{
					if (gestureType == GestureType.VerticalDrag)
						gestureType = GestureType.HorizontalDrag;
					else if (gestureType == GestureType.HorizontalDrag)
						gestureType = GestureType.VerticalDrag;
				}
			}

			// Check if gesture is over this collection
			Point point = new Point((int)startPosition.X, (int)startPosition.Y);
			// DragComplete passes even when it lands outside the bounds, so a drag that started
			// here still gets ended.
			if (_boundsOfContainer.Contains(point) ||
				gestureType == GestureType.DragComplete)
			{
				// First check child collections.
				lock (_childList)
				{
					for (var i = 0; i < _childList.Count; i++)
					{
						Vector2 translatePosition = new Vector2(_childList[i].LeftEdgeOfSibling, _childList[i].TopEdgeOfSibling);
						// Children get positions relative to their own top-left, with scroll
						// offset taken off. The first child that takes the gesture ends the
						// search, so earlier children win where they overlap.
						processed = _childList[i].HandleGesture(gestureType, startPosition - translatePosition - _scrollOffset, endPosition - translatePosition - _scrollOffset, delta);

						// Child has processed the gesture already.
						if (processed == true)
							break;
					}
				}

				// If child container did not process the gesture, check against special handling for container types in this class.
				if (processed == false)
				{
					switch (gestureType)
					{
						case GestureType.DragComplete:
							if (_dragOngoing)
								_dragOngoing = false;
							break;

						case GestureType.Flick:
							processed = Flick(startPosition, endPosition, delta);
							break;

						case GestureType.HorizontalDrag:
							processed = HorizontalDrag(startPosition, endPosition, delta);
							break;

						case GestureType.VerticalDrag:
							processed = VerticalDrag(startPosition, endPosition, delta);
							break;

						case GestureType.Hold:
							_dragOngoing = true;
							// A hold stops any flick in progress at once by setting the phaser to
							// zero with no duration.
							_flickVelocity.StartVector2Phaser(0, Vector2.Zero, Vector2.Zero, Phaser.PhaseFunction.Linear);
							break;
					}
				}
			}

			// If no handling defined for gesture or gesture was not over this collection, do generic gesture handling.
			if (processed == false)
			{
				processed = base.HandleGesture(gestureType, startPosition, endPosition, delta);
			}

			return processed;
		}

		private void HandleScroll(GameTime gameTime)
		{
			// Auto flick
			_flickVelocity.Update(gameTime);
			_scrollOffset += _flickVelocity.CurrentVector2;

			// Auto scroll runs only once a flick has died out and no drag or hold is in progress,
			// so it never fights the user's finger.
			if (_flickVelocity.IsEnded() &&
				_dragOngoing == false &&
				_autoScrollSpeed > 0.0f)
			{
				if (_autoScrollDelay > 0)
				{
					// The delay is consumed in place, so it runs once; after it reaches zero or
					// below, auto scroll starts and stays on until the property is set again.
					_autoScrollDelay -= gameTime.ElapsedGameTime.Milliseconds;
				}
				else
				{
					_autoScrollElapsed += gameTime.ElapsedGameTime.Milliseconds;
					if (_autoScrollElapsed > _autoScrollSpeed)
					{
						_autoScrollElapsed -= _autoScrollSpeed;
						if (_verticalScrollAllowed)
							_scrollOffset.Y -= 1.0f;

						if (_horizontalScrollAllowed)
							_scrollOffset.X -= 1.0f;
					}
				}
			}

			// Clamp scroll bounds
			if (_wrapAroundScrollAllowed)
			{
				// Offsets are negative while scrolling forward, so the range is -_scrollMax to
				// -_scrollMin. Reaching one end jumps to one pixel inside the other end, which
				// keeps the next frame from meeting the same test and jumping back.
				if (_scrollOffset.X <= -_scrollMax.X)
					_scrollOffset.X = -_scrollMin.X - 1;
				else if (_scrollOffset.X >= -_scrollMin.X)
					_scrollOffset.X = -_scrollMax.X + 1;

				if (_scrollOffset.Y <= -_scrollMax.Y)
					_scrollOffset.Y = -_scrollMin.Y - 1;
				else if (_scrollOffset.Y >= -_scrollMin.Y)
					_scrollOffset.Y = -_scrollMax.Y + 1;
			}
			else
			{
				// Without wrap-around the offset is held inside the same range, so a drag or flick
				// past the content end just stops there.
				_scrollOffset.X = MathHelper.Clamp(_scrollOffset.X, -_scrollMax.X, -_scrollMin.X);
				_scrollOffset.Y = MathHelper.Clamp(_scrollOffset.Y, -_scrollMax.Y, -_scrollMin.Y);
			}

			// Calculated scroll matrix
			_scrollMatrix = Matrix.CreateTranslation(new Vector3(_scrollOffset, 0));
		}

		private bool Flick(Vector2 startPosition, Vector2 endPosition, Vector2 delta)
		{
			bool processed = false;
			Vector2 dir = Vector2.Zero;

			if (_horizontalScrollAllowed)
			{
				processed = true;
				// Horizontal wins when both axes may scroll, so a flick only ever moves along one
				// axis. A tenth of the gesture delta is added to the current velocity, which then
				// eases to zero over 1000 ms.
				dir.X = 0.1f * delta.X;
			}
			else if (_verticalScrollAllowed)
			{
				processed = true;
				dir.Y = 0.1f * delta.Y;
			}

			if (processed == true)
			{
				// Ending the drag here lets auto scroll start again once the flick has finished.
				_dragOngoing = false;
				_flickVelocity.StartVector2Phaser(1000, _flickVelocity.CurrentVector2 + dir, Vector2.Zero, Phaser.PhaseFunction.Sine);
			}

			return processed;
		}

		private bool HorizontalDrag(Vector2 startPosition, Vector2 endPosition, Vector2 delta)
		{
			bool processed = false;

			if (_horizontalScrollAllowed)
			{
				processed = true;
				_dragOngoing = true;
				// Dragging cancels any flick still running, so the content follows the finger
				// only.
				_flickVelocity.StartVector2Phaser(0, Vector2.Zero, Vector2.Zero, Phaser.PhaseFunction.Linear);

				SendGestureEvent(GestureType.HorizontalDrag, delta.X);

				_scrollOffset.X += delta.X;
			}

			return processed;
		}

		private bool VerticalDrag(Vector2 startPosition, Vector2 endPosition, Vector2 delta)
		{
			bool processed = false;

			if (_verticalScrollAllowed)
			{
				processed = true;
				_dragOngoing = true;
				_flickVelocity.StartVector2Phaser(0, Vector2.Zero, Vector2.Zero, Phaser.PhaseFunction.Linear);

				SendGestureEvent(GestureType.VerticalDrag, delta.Y);

				_scrollOffset.Y += delta.Y;
			}

			return processed;
		}

		protected virtual void DrawBasicBackground(SpriteBatch spriteBatch, Rectangle bounds)
		{
			if (_drawBasicBackground)
			{
				// Draw the background
				spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
				spriteBatch.Draw(_basicBackground, bounds, _basicBackgroundColor);
				spriteBatch.End();
			}
		}
	}
}
