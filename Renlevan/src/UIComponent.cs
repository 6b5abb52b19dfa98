/*
 * Abstract base for UI elements placed inside a UICollection. SetHAlign and SetVAlign store an
 * alignment rule, a reference component and an offset for each axis. CalculateDrawPosition turns
 * these into a center point, edges and integer bounds, then starts a Phaser toward that point,
 * which Update advances. Other components read this one's Inside* and *OfSibling edges as anchors,
 * so a reference component must be positioned before the components that align to it. A tap raises
 * the client handler from SetClientEvent when the component is tappable and the point lies in
 * _boundsOfContainer.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;




namespace Renlevan
{



	public abstract class UIComponent
	{
		/// <summary>
		/// Until SetHAlign or SetVAlign is called, the component is centered on both axes.
		/// </summary>
		protected HAlignRule _hAlignRule = HAlignRule.CenterInContainer;
		protected VAlignRule _vAlignRule = VAlignRule.CenterInContainer;
		/// <summary>
		/// Null means the parent container. The first CalculateDrawPosition call fills it in and
		/// keeps it for later calls.
		/// </summary>
		protected UIComponent _hAlignComponent;
		protected UIComponent _vAlignComponent;

		protected ScaleRule _scaleRule;

		/// <summary>
		/// X comes from SetHAlign and Y from SetVAlign; each is added after its rule's placement.
		/// </summary>
		protected Vector2 _drawOffset = Vector2.Zero;
		protected Vector2 _scale = Vector2.One;
		protected float _rotation;
		protected float _effectRotation;

		/// <summary>
		/// Center of the component in parent coordinates, not its top-left.
		/// </summary>
		protected Vector2 _positionInParent = Vector2.Zero;
		protected Vector2 _drawSize = Vector2.Zero;
		protected Vector2 _drawOrigin = Vector2.Zero;

		/// <summary>
		/// Edges and bounds derived from _positionInParent and _drawSize. Sibling components read
		/// them through the *OfSibling properties.
		/// </summary>
		protected Vector2 _topLeftInParent = Vector2.Zero;
		protected Vector2 _centerInParent = Vector2.Zero;
		protected Vector2 _bottomRightInParent = Vector2.Zero;
		protected Rectangle _boundsInParent = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Read through the Inside* properties when this component is an alignment reference; this
		/// class never assigns them.
		/// </summary>
		protected Vector2 _topLeftOfContainer = Vector2.Zero;
		protected Vector2 _centerOfContainer = Vector2.Zero;
		protected Vector2 _bottomRightOfContainer = Vector2.Zero;

		protected Rectangle _boundsOfContainer = new Rectangle(0, 0, 0, 0);

		protected Vector2 _effectPosition = Vector2.Zero;
		protected Vector2 _effectScale = Vector2.One;
		protected float _effectAlpha = 1f;
		protected Color _effectColor = Color.White;

		/// <summary>
		/// Animates from its current vector to the latest computed position; Update advances it.
		/// </summary>
		protected Phaser _positionPhaser;
		protected int _positionPhaseTime;

		protected bool _isRoot;

		protected bool _preDrawn;

		protected bool _isTappable;
		private EventHandler<UIEvent> _gestureEvent;

		protected GraphicsDevice _graphicsDevice;
		protected ContentManager _contentManager;
		protected Camera2D _camera;
		protected ISensorManager _sensorManager;

		public Vector2 _scrollMin = Vector2.Zero;
		public Vector2 _scrollMax = Vector2.Zero;
		protected Vector2 _scrollOffset = Vector2.Zero;
		protected bool _isVisible = true;
		
		public UIComponent(ContentManager contentManager)
		{
			_graphicsDevice = PlatformSupport.GlobalData.RenlevanGame.GraphicsDevice;
			_camera = (Camera2D) PlatformSupport.GlobalData.Camera;
			_contentManager = contentManager;
			_sensorManager = (ISensorManager) PlatformSupport.GlobalData.RenlevanGame.Services.GetService (typeof(ISensorManager));

			_positionPhaser = new Phaser ();
		}

		public void SetClientEvent(EventHandler<UIEvent> clientEvent)
		{
			// Subtracting a delegate from itself leaves null, so any earlier handlers are dropped
			// and only clientEvent remains.
			if (_gestureEvent != null) _gestureEvent -= _gestureEvent;          
			_gestureEvent += clientEvent;
		}

		public Vector2 DrawOffset { get { return _drawOffset; } }
		public Vector2 DrawSize   { get { return _drawSize; } }
		/// <summary>
		/// Half the draw size, relative to the component, not a parent position.
		/// </summary>
		public Vector2 DrawCenter { get { return _drawSize * 0.5f; } }
		public float Rotation { get { return _rotation; } set { _rotation = value; } }

		public Vector2 EffectPosition { set { _effectPosition = value; } }
		public Vector2 EffectScale { set { _effectScale = value; } }
		public float EffectRotation { set { _effectRotation = value; } }
		public float EffectAlpha { set { _effectAlpha = value; } }
		public Color EffectColor { set { _effectColor = value; } }

		public bool IsRoot { get { return _isRoot; } }
		public int PositionPhaseTime { set { _positionPhaseTime = value; } }

		/// <summary>
		/// Anchors used when another component aligns inside this one as a container.
		/// </summary>
		public float InsideLeft   { get { return _topLeftOfContainer.X; } }
		public float InsideTop    { get { return _topLeftOfContainer.Y; } }
		public float InsideHorizontalCenter { get { return _centerOfContainer.X; } }
		public float InsideVerticalCenter { get { return _centerOfContainer.Y; } }
		public float InsideRight   { get { return _bottomRightOfContainer.X; } }
		public float InsideBottom  { get { return _bottomRightOfContainer.Y; } }

		/// <summary>
		/// Anchors used when another component aligns relative to this one as a sibling.
		/// </summary>
		public float LeftEdgeOfSibling   { get { return _topLeftInParent.X; } }
		public float TopEdgeOfSibling    { get { return _topLeftInParent.Y; } }
		public float HorizontalCenterOfSibling { get { return _centerInParent.X; } }
		public float VerticalCenterOfSibling { get { return _centerInParent.Y; } }
		public float RightEdgeOfSibling   { get { return _bottomRightInParent.X; } }
		public float BottomEdgeOfSibling { get { return _bottomRightInParent.Y; } }

		public bool IsTappable { get { return _isTappable; } set { _isTappable = value; } }

		public Vector2 ScrollOffset { get { return _scrollOffset; } }

		public bool IsVisible { get { return _isVisible; } set { _isVisible = value; } }

		public void SetHAlign(float offset, HAlignRule alignRule, UIComponent alignComponent)
		{
			_drawOffset.X = offset;
			_hAlignRule = alignRule;
			_hAlignComponent = alignComponent;
		}
		public void SetHAlign(HAlignRule alignRule, UIComponent alignComponent)
		{
			SetHAlign(0, alignRule, alignComponent);
		}
		public void SetVAlign(float offset, VAlignRule alignRule, UIComponent alignComponent)
		{
			_drawOffset.Y = offset;
			_vAlignRule = alignRule;
			_vAlignComponent = alignComponent;
		}
		public void SetVAlign(VAlignRule alignRule, UIComponent alignComponent)
		{
			SetVAlign(0, alignRule, alignComponent);
		}

		public virtual void LoadContent()
		{
			
		}

		public virtual void UnloadContent()
		{
			// Clearing the handler stops any tap event from being sent after unload.
			_gestureEvent = null;
		}
		
		public virtual void LanguageChanged()
		{
			
		}

		public virtual void AddTo(UICollection collection)
		{
			// Lets subclasses change how they join a collection; the default just adds itself.
			collection.AddChild(this);
		}
		
		public virtual void RemoveAllChildren(bool recursive)
		{
		}

		

		public virtual void Update(GameTime gameTime)
		{
			_positionPhaser.Update(gameTime);
		}
		

		public virtual void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild = null)
		{
			// Uses a transition time of 0.
			CalculateDrawPosition(parentContainer, previousChild, 0);
		}
		
		public virtual void CalculateDrawPosition(UICollection parentContainer, UIComponent previousChild, int positionTransitionTime)
		{
			Vector2 halfDrawSize = _drawSize * 0.5f;

			// The origin is in unscaled units: size 100x50 at scale 2 gives an origin of 25x12.5.
			_drawOrigin = halfDrawSize / _scale;

			// If a reference component wasn't specified, assume the parent container

			if (_hAlignComponent == null)
			{
				_hAlignComponent = parentContainer;
				
				// RightOfSibling with no sibling falls back to left alignment in the container,
				// and the stored rule stays changed. Vertical rules are not remapped this way.
				if (_hAlignRule == HAlignRule.RightOfSibling) _hAlignRule = HAlignRule.LeftInContainer;
			}
			if (_vAlignComponent == null) _vAlignComponent = parentContainer;

			// Horizontal placement
			
			switch (_hAlignRule)
			{
			case HAlignRule.LeftInContainer:
				// Inside left 0, width 40, padding 5, offset 0 gives center 25, so the left edge
				// sits at the padding, 5.
				_positionInParent.X = _hAlignComponent.InsideLeft + halfDrawSize.X + parentContainer.Padding.X + _drawOffset.X;
				break;
			case HAlignRule.CenterInContainer:
				_positionInParent.X = _hAlignComponent.InsideHorizontalCenter + _drawOffset.X;
				break;
			case HAlignRule.RightInContainer:
				// Subtracting the full size and adding half puts the right edge at inside right
				// minus padding: 200, width 40, padding 5 gives center 175 and right edge 195.
				_positionInParent.X = _hAlignComponent.InsideRight - _drawSize.X + halfDrawSize.X - parentContainer.Padding.X + _drawOffset.X;
				break;
			case HAlignRule.LeftOfSibling:
				// Places the whole component left of the sibling with a spacing gap: sibling left
				// 100, width 40, spacing 10 gives center 70 and right edge 90.
				_positionInParent.X = _hAlignComponent.LeftEdgeOfSibling - _drawSize.X + halfDrawSize.X - parentContainer.Spacing.X + _drawOffset.X;
				break;
			case HAlignRule.LeftInSibling:
				// The "In" sibling rules align edge to edge with no spacing gap.
				_positionInParent.X = _hAlignComponent.LeftEdgeOfSibling + halfDrawSize.X + _drawOffset.X;
				break;
			case HAlignRule.CenterOfSibling:
				_positionInParent.X = _hAlignComponent.HorizontalCenterOfSibling + _drawOffset.X;
				break;
			case HAlignRule.RightInSibling:
				_positionInParent.X = _hAlignComponent.RightEdgeOfSibling - _drawSize.X + halfDrawSize.X + _drawOffset.X;
				break;
			case HAlignRule.RightOfSibling:
				// Sibling right 100, width 40, spacing 10 gives center 130 and left edge 110.
				_positionInParent.X = _hAlignComponent.RightEdgeOfSibling + halfDrawSize.X + parentContainer.Spacing.X + _drawOffset.X;
				break;
			}
			
			// Vertical placement

			switch (_vAlignRule)
			{
			case VAlignRule.TopInContainer:
				// The vertical rules mirror the horizontal ones, using padding inside containers
				// and spacing between siblings.
				_positionInParent.Y = _vAlignComponent.InsideTop + halfDrawSize.Y + parentContainer.Padding.Y + _drawOffset.Y;
				break;
			case VAlignRule.CenterInContainer:
				_positionInParent.Y = _vAlignComponent.InsideVerticalCenter + _drawOffset.Y;
				break;
			case VAlignRule.BottomInContainer:
				_positionInParent.Y = _vAlignComponent.InsideBottom - _drawSize.Y + halfDrawSize.Y - parentContainer.Padding.Y + _drawOffset.Y;
				break;
			case VAlignRule.AboveSibling:
				_positionInParent.Y = _vAlignComponent.TopEdgeOfSibling - _drawSize.Y + halfDrawSize.Y - parentContainer.Spacing.Y + _drawOffset.Y;
				break;
				case VAlignRule.TopOfSibling:
				_positionInParent.Y = _vAlignComponent.TopEdgeOfSibling + halfDrawSize.Y + _drawOffset.Y;
				break;
			case VAlignRule.CenterOfSibling:
				_positionInParent.Y = _vAlignComponent.VerticalCenterOfSibling + _drawOffset.Y;
				break;
			case VAlignRule.BottomOfSibling:
				_positionInParent.Y = _vAlignComponent.BottomEdgeOfSibling - _drawSize.Y + halfDrawSize.Y + _drawOffset.Y;
				break;
			case VAlignRule.BelowSibling:
				_positionInParent.Y = _vAlignComponent.BottomEdgeOfSibling + halfDrawSize.Y + parentContainer.Spacing.Y + _drawOffset.Y;
				break;
			}

			_topLeftInParent = _positionInParent - halfDrawSize;
			_centerInParent = _positionInParent;
			_bottomRightInParent = _topLeftInParent + _drawSize;
			// Casting to int truncates, so fractional positions lose their fraction in the bounds.
			_boundsInParent = new Rectangle((int)_topLeftInParent.X, (int)_topLeftInParent.Y, (int)_drawSize.X, (int)_drawSize.Y);

			// The move starts from the Phaser's current value, so repeated layouts continue from
			// where the last transition reached.
			_positionPhaser.StartVector2Phaser(positionTransitionTime, _positionPhaser.CurrentVector2, _positionInParent, Phaser.PhaseFunction.Power);
		}

		public void UpdateBounds()
		{
			// Rebuilds the bounds from the stored top-left and size without re-running alignment.
			_boundsInParent = new Rectangle((int)_topLeftInParent.X, (int)_topLeftInParent.Y, (int)_drawSize.X, (int)_drawSize.Y);
		}

		public virtual bool HandleGesture(GestureType gestureType, Vector2 startPosition, Vector2 endPosition, Vector2 delta)
		{
			bool handled = false;
			
			// The gesture point is truncated to integers for the Contains test.
			Point startPoint = new Point((int) startPosition.X, (int) startPosition.Y);

			switch (gestureType)
			{
			case GestureType.Tap:
				// Only taps are handled; every other gesture returns false so callers can pass it
				// on.
				if (_isTappable && _boundsOfContainer.Contains(startPoint))
				{
					// A tap carries a delta of 0.
					SendGestureEvent(GestureType.Tap, 0);
					handled = true;
				}
				break;
			}
			
			return handled;
		}

		protected void SendGestureEvent(GestureType gesture, float delta)
		{
			// With no handler set, or after UnloadContent, the tap is still reported as handled
			// but no event is raised.
			if (_gestureEvent != null) _gestureEvent(this, new UIEvent(gesture, delta));
		}

		public virtual void PreDraw(SpriteBatch spriteBatch, float transitionAlpha, Vector2 collectionOffset)
		{
			// PreDraw sets the flag and Draw clears it, so _preDrawn marks a component between the
			// two calls.
			_preDrawn = true;
		}
		public virtual void Draw(SpriteBatch spriteBatch, Matrix matrix, float transitionAlpha, Vector2 collectionOffset)
		{
			_preDrawn = false;
		}
	}
}
