/*
 * Turns touch input into snake direction changes under one selectable control scheme and draws
 * that scheme's on-screen guides. A caller drives it through Update, ControlSnake and Draw.
 * ControlSnake refreshes the divider point, sends the input to the active scheme's handler and
 * returns a Direction, or Direction.None when no turn is read. The handlers share a 3×3 grid of
 * highlight vertices and an index list; a handler that accepts a tap writes the triangles for the
 * tapped region. HighlightDirection starts a fade, Update tints the grid from it and Draw renders
 * the grid until the fade reaches zero. Positions move between game, native and menu coordinates
 * through the Camera2D.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;
using PlatformSupport;

namespace Renlevan
{
    /// <summary>
    /// Holds one active Scheme, DividerPoint and Visibility at a time; the Set methods change them,
    /// and ControlSnake and Draw read them, so a new setting takes effect on the next call. Every
    /// touch handler reads only the first entry of input.TouchState, so further fingers are not
    /// considered.
    /// </summary>
    public class SnakeController
    {
        /// <summary>
        /// Selects the handler ControlSnake dispatches to and the guide Draw renders. TapSmall8Pad
        /// has no case in either switch, so with it selected ControlSnake returns Direction.None
        /// and Draw renders no guide for it.
        /// </summary>
        public enum Scheme
        {
            TapSnakeHead,
            Swipe,
            TapCorners,
            TapScreenDPad,
            TapTurn,
            TapSmallDPad,
            TapSmall8Pad,
            Tap2Button,
            TapCenter
        }

        /// <summary>
        /// Chooses where the split point used by the tap schemes sits, in native coordinates.
        /// ScreenCenter pins it at the native origin (0, 0); SnakeHead makes ControlSnake re-read
        /// the head position on every call, so the split moves with the snake.
        /// </summary>
        public enum DividerPoint
        {
            SnakeHead,
            ScreenCenter
        }

        /// <summary>
        /// On draws guides at full alpha and Off hides them. Fading starts at full alpha, and Draw
        /// scales it by _visibilityFadingCount / _visibilityFadingSteps, a count that ControlSnake
        /// lowers by one for each accepted direction change until it reaches zero.
        /// </summary>
        public enum Visibility
        {
            On,
            Fading,
            Off
        }
        /// <summary>
        /// Number of accepted turns a Fading guide takes to disappear, and the value
        /// SetControlScheme(Visibility) resets the countdown to.
        /// </summary>
        int _visibilityFadingSteps = 15;
        /// <summary>
        /// Maximum number of touch positions kept in the swipe queue. The swipe distance runs from
        /// the oldest kept sample to the newest, so only the last ten Moved events of a drag count.
        /// </summary>
        int _touchEventSpan = 10;
        /// <summary>
        /// Distance a swipe must exceed along its dominant axis before ControlScheme_Swipe accepts
        /// it. The constructor overwrites this initializer with 32 × sensitivity, which is 96 at
        /// the default of 3, and SetSwipeSensitivity overwrites it again.
        /// </summary>
        float _moveThreshold = 20f;
        ISensorManager _sensorManager;
        /// <summary>
        /// Last orientation read from the sensor manager. Update and the constructor refresh it,
        /// and the TapTurn and Tap2Button input and drawing code choose their layouts from it.
        /// </summary>
        DeviceOrientation _orientation;
        Snake _snake;
        Camera2D _camera;
        DividerPoint _dividerPoint;
        /// <summary>
        /// Split point in native coordinates. The hit tests compare native touch positions with it
        /// directly, while Draw converts it to game space before drawing divider lines.
        /// </summary>
        Vector2 _dividerPosition;
        Scheme _controlScheme;
        Visibility _controlVisibility;
        /// <summary>
        /// Countdown from _visibilityFadingSteps toward zero while Visibility is Fading. It never
        /// goes below zero because ControlSnake decrements it only while it is positive.
        /// </summary>
        int _visibilityFadingCount;
        Rectangle _highlightRect = Rectangle.Empty;
        /// <summary>
        /// Sprite-sheet source rectangles for the button and guide art. The constructor looks each
        /// one up by key in the sprite map.
        /// </summary>
        Rectangle _dirButtonRect = Rectangle.Empty;
        Rectangle _2DirButtonRect = Rectangle.Empty;
        Rectangle _turnButtonRect = Rectangle.Empty;
        Rectangle _dirGuideRect = Rectangle.Empty;
        Rectangle _2DirGuideRect = Rectangle.Empty;
        Rectangle _turnGuideRect = Rectangle.Empty;

        /// <summary>
        /// Edge detector for TapTurn: set on any call that sees no touches and cleared when a touch
        /// is acted on. Because it starts false, a touch already held when TapTurn is first polled
        /// is ignored until the finger lifts.
        /// </summary>
        bool noTouch = false;
        /// <summary>
        /// Set after a swipe is accepted so the rest of the same drag cannot trigger again; a later
        /// Pressed or Released event clears it.
        /// </summary>
        bool _ignoreSwipe;
        //ViSwipe state
        Direction _swipeUTurnDirection;
        // Positions of touch events for swipe detection
        Queue<Vector2> _touchEventQueue;
        /// <summary>
        /// Line-list batch used by Draw for divider and guide lines in game space.
        /// </summary>
        PrimitiveBatch _primitiveBatch;
        GraphicsDevice _graphicsDevice;
        Texture2D _spriteSheet;
        Dictionary<string, Rectangle> _spriteMap;
        /// <summary>
        /// Vertex-coloured effect with a pixel-space orthographic projection, used only for the
        /// triangle highlight at the end of Draw.
        /// </summary>
        BasicEffect _basicEffect;
        /// <summary>
        /// Ten vertices; the highlight index lists use 0 to 8 as a 3×3 grid. Vertices 0, 1 and 2
        /// lie on the top edge, 3, 4 and 5 form the middle row, and 6, 7 and 8 lie on the bottom
        /// edge. The left column sits at _left and the right at _right. The constructor fixes these
        /// outer coordinates, and the handlers move the middle column (X of 1, 4, 7) and the middle
        /// row (Y of 3, 4, 5) to a split point.
        /// </summary>
        VertexPositionColor[] _highlightVertices;
        /// <summary>
        /// Triangle indices into _highlightVertices. A handler writes either six entries, two
        /// triangles forming a rectangle, or three, one triangle forming a wedge.
        /// </summary>
        short[] _highlightIndices;
        /// <summary>
        /// How many vertices and indices the next highlight draw uses. Zero means no highlight, and
        /// Draw sets the vertex count back to zero once the fade ends.
        /// </summary>
        int _highlightVertexCount = 0;
        int _highlightIndexCount = 0;

        // Highlighting the snake's direction
        Phaser _highlightDirection;

        // ====================== Displaying Buttons ====================== // 
        // Button graphics data
        int _buttonRadius;
        // ======================================================================= // 


        int _top;
        int _bottom;
        int _left;
        int _right;
        int _width;
        int _height;
        int _centerX;
        int _centerY;
        /// <summary>
        /// Centre of a button sprite, (_buttonRadius, _buttonRadius). It serves as the sprite
        /// origin for rotation and as the unit for button spacing and hit radii.
        /// </summary>
        Vector2 _guideButtonOrigin = Vector2.Zero;
        /// <summary>
        /// Multiplier for the small d-pad and two-button layouts. It stays 1.0 until SetDPadScale
        /// maps its argument into the 0.8 to 1.1 range.
        /// </summary>
        float _dPadScale = 1.0f;
        /// <summary>
        /// The default of 3 produces the constructor's threshold of 32 × 3 = 96.
        /// </summary>
        float _swipeSensitivity = 3.0f;

        /// <summary>
        /// Caches the viewport edges, sprite rectangles and orientation, builds the drawing
        /// resources and prepares the highlight grid. The ISensorManager must already be registered
        /// in the game's services, because GetOrientation is called on the looked-up service at
        /// once. Every sprite key read below must exist in the map, or the dictionary indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public SnakeController(Snake snake, Camera2D camera, GraphicsDevice graphicsDevice,
            Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap)
        {
            _snake = snake;
            _camera = camera;
            _touchEventQueue = new Queue<Vector2>(12);
            // Initial threshold of 32 × 3 = 96, kept until SetSwipeSensitivity is called.
            _moveThreshold = 32f * _swipeSensitivity;
            _sensorManager = (ISensorManager)(PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof(ISensorManager)));
            _orientation = _sensorManager.GetOrientation();
            _graphicsDevice = graphicsDevice;
            _spriteSheet = spriteSheet;
            _spriteMap = spriteMap;
            _dirButtonRect = _spriteMap["control_dir_button"];
            _2DirButtonRect = _spriteMap["control_2dir_button"];
            _turnButtonRect = _spriteMap["control_turn_button"];
            _dirGuideRect = _spriteMap["control_dir_guide"];
            _2DirGuideRect = _spriteMap["control_2dir_guide"];
            _turnGuideRect = _spriteMap["control_turn_guide"];
            // Integer half-width of the direction button; a width of 65 gives 32. Spacing and hit
            // radii for all the button layouts are built from this one radius.
            _buttonRadius = _dirButtonRect.Width / 2;
            _guideButtonOrigin = new Vector2(_buttonRadius, _buttonRadius);
            // Viewport edges and centre are read once here, and later drawing uses these cached
            // values rather than re-reading the viewport.
            _top = _graphicsDevice.Viewport.Y;
            _bottom = _graphicsDevice.Viewport.Y + _graphicsDevice.Viewport.Height;
            _left = _graphicsDevice.Viewport.X;
            _right = _graphicsDevice.Viewport.X + _graphicsDevice.Viewport.Width;
            _width = _graphicsDevice.Viewport.Width;
            _height = _graphicsDevice.Viewport.Height;
            _centerY = _graphicsDevice.Viewport.Y + (_graphicsDevice.Viewport.Height / 2);
            _centerX = _graphicsDevice.Viewport.X + (_graphicsDevice.Viewport.Width / 2);
            _primitiveBatch = new PrimitiveBatch(graphicsDevice);
            _basicEffect = new BasicEffect(_graphicsDevice);
            // Vertex colours carry both the white tint and the fade alpha, so per-vertex colour
            // has to be enabled for the highlight to show.
            _basicEffect.VertexColorEnabled = true;
            // Maps x from 0 to width and y from 0 to height onto the screen with y growing
            // downward, so highlight vertices can be given in pixel units.
            _basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0f, _width, _height, 0f, 0f, 10f);
            _basicEffect.View = _basicEffect.World = Matrix.Identity;
            _highlightVertices = new VertexPositionColor[10];
            // Every vertex starts fully transparent (white × 0), so nothing shows until Update
            // assigns a tinted colour.
            for (int i = 0; i < 10; i++)
            {
                _highlightVertices[i] = new VertexPositionColor(Vector3.Zero, Color.White * 0f);
            }
            // Fixes the grid's outer coordinates. Corners 0, 2, 6 and 8 get both coordinates, the
            // top and bottom midpoints 1 and 7 only Y, and the left and right midpoints 3 and 5
            // only X. The remaining coordinates form the split point, written later by the
            // handlers and Update.
            _highlightVertices[0].Position.X = _left;
            _highlightVertices[0].Position.Y = _top;
            _highlightVertices[1].Position.Y = _top;
            _highlightVertices[2].Position.X = _right;
            _highlightVertices[2].Position.Y = _top;
            _highlightVertices[3].Position.X = _left;
            _highlightVertices[5].Position.X = _right;
            _highlightVertices[6].Position.X = _left;
            _highlightVertices[6].Position.Y = _bottom;
            _highlightVertices[7].Position.Y = _bottom;
            _highlightVertices[8].Position.X = _right;
            _highlightVertices[8].Position.Y = _bottom;

            _highlightIndices = new short[10];
            // Started with zero duration and zero values. Update and Draw show a highlight only
            // while CurrentFloat is above zero.
            _highlightDirection = new Phaser();
            _highlightDirection.StartFloatPhaser(0, 0, 0, Phaser.PhaseFunction.Linear);
        }

        /// <summary>
        /// Sets divider, scheme and visibility in one call. Because the Visibility overload runs
        /// last, any Fading countdown is restored to full even when the visibility value itself is
        /// unchanged.
        /// </summary>
        public void SetControlScheme(DividerPoint dividerPoint, Scheme controlScheme, Visibility visibility)
        {
            SetControlScheme(dividerPoint);
            SetControlScheme(controlScheme);
            SetControlScheme(visibility);
        }
        public void SetControlScheme(Scheme controlScheme)
        {
            _controlScheme = controlScheme;
        }
        /// <summary>
        /// With SnakeHead, the position read here is only a snapshot, and ControlSnake replaces it
        /// on every call. ScreenCenter uses the native origin (0, 0).
        /// </summary>
        public void SetControlScheme(DividerPoint dividerPoint)
        {
            _dividerPoint = dividerPoint;
            switch (_dividerPoint)
            {
                case DividerPoint.ScreenCenter:
                    _dividerPosition = Vector2.Zero;
                    break;
                case DividerPoint.SnakeHead:
                    _dividerPosition = _snake.GetPercentageHeadDrawPosition();
                    break;
            }
        }
        /// <summary>
        /// Restarts the fade from _visibilityFadingSteps whatever the new value is, so switching to
        /// Fading later begins again at full alpha.
        /// </summary>
        public void SetControlScheme(Visibility visibility)
        {
            _controlVisibility = visibility;
            _visibilityFadingCount = _visibilityFadingSteps;
        }

        /// <summary>
        /// Linear map from sensitivity to threshold: 1 gives 8, 2 gives 32 and 4 gives 80. Larger
        /// values demand longer swipes before a turn is accepted.
        /// </summary>
        public void SetSwipeSensitivity(float sensitivity)
        {
            _swipeSensitivity = sensitivity;
            _moveThreshold = -16f + (24f * _swipeSensitivity);
        }

        /// <summary>
        /// Sets the scale of the on-screen directional pad
        /// </summary>
        /// <param name="scale">New scale in the range of 0 - 1</param>
        public void SetDPadScale(float scale)
        {
            // Maps 0..1 linearly onto 0.8..1.1; for example, 0.5 gives 0.95. Values outside 0..1
            // are not clamped and continue along the same line.
            _dPadScale = 0.8f +(0.3f * scale);
        }


        /// <summary>
        /// Refreshes the orientation and advances the highlight fader. While the fader is above
        /// zero and a highlight exists, it tints the highlight vertices white at up to 20% alpha.
        /// In TapSnakeHead it also moves the grid's middle column and row to the current head every
        /// frame, so the highlighted rectangle follows the snake.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Orientation is re-read here each time, and ControlSnake and Draw use whatever the
            // last Update stored.
            _orientation = _sensorManager.GetOrientation();
            _highlightDirection.Update(gameTime);

            if (_highlightDirection.CurrentFloat > 0 && _highlightVertexCount > 0)
            {

                // CurrentFloat of 0.5 gives white × 0.1; at 1.0 the highlight reaches its peak of
                // 20% alpha.
                Color highlightColor = Color.White * _highlightDirection.CurrentFloat * 0.2f;
                // Only the first _highlightVertexCount vertices receive the colour, nine whenever
                // a handler has set the count, so the tenth keeps its transparent start colour.
                for (int i = 0; i < _highlightVertexCount; i++)
                {
                    _highlightVertices[i].Color = highlightColor;
                    if (_controlScheme == Scheme.TapSnakeHead)
                    {
                        // The head position goes from native to game space to match the pixel
                        // projection used by the highlight effect.
                        Vector2 position = _camera.NativeToGame(_snake.GetPercentageHeadDrawPosition(), Vector2.One);
                        _highlightVertices[1].Position.X = position.X;
                        _highlightVertices[3].Position.Y = position.Y;
                        _highlightVertices[4].Position.X = position.X;
                        _highlightVertices[4].Position.Y = position.Y;
                        _highlightVertices[5].Position.Y = position.Y;
                        _highlightVertices[7].Position.X = position.X;
                    }

                }
            }
        }

        /// <summary>
        /// Restarts the highlight fade with arguments 500, 1 and 0 and a linear function. The
        /// handlers write only the geometry, so this call is what makes a highlight appear. When
        /// CurrentFloat later reaches zero, Draw drops the highlight.
        /// </summary>
        public void HighlightDirection()
        {
            _highlightDirection.StartFloatPhaser(500, 1.0f, 0.0f, Phaser.PhaseFunction.Linear);
        }

        /// <summary>
        /// Returns the direction the active scheme reads from this frame's input, or
        /// Direction.None. The divider is refreshed first, so SnakeHead schemes split the screen
        /// where the head is now. A non-None result also counts as one step of a Fading guide.
        /// </summary>
        public Direction ControlSnake(GameTime gameTime, InputState input)
        {
            Direction direction = Direction.None;

            if (_dividerPoint == DividerPoint.SnakeHead)
            {
                _dividerPosition = _snake.GetPercentageHeadDrawPosition();
            }

            // Schemes with no case here, TapSmall8Pad among them, leave direction at None.
            switch (_controlScheme)
            {
                case Scheme.TapSnakeHead:
                    direction = ControlScheme_Tap(input, _dividerPosition);
                    break;
                case Scheme.TapCenter:
                    direction = ControlScheme_TapCenter(input, _dividerPosition);
                    break;
                case Scheme.TapTurn:
                    direction = ControlScheme_Turn(input, _dividerPosition);
                    break;
                case Scheme.TapScreenDPad:
                    direction = ControlScheme_DiagonalsDPad(input, _dividerPosition);
                    break;
                case Scheme.TapCorners:
                    direction = ControlScheme_CornersDPad(input, _dividerPosition);
                    break;
                case Scheme.TapSmallDPad:
                    direction = ControlScheme_ButtonDPad(input, _dividerPosition);
                    break;
                case Scheme.Tap2Button:
                    direction = ControlScheme_Tap2Buttons(input, _dividerPosition);
                    break;
                case Scheme.Swipe:
                    direction = ControlScheme_Swipe(input);
                    break;
            }
            // With 15 steps, 5 accepted turns leave the count at 10, and Draw then uses alpha 10 /
            // 15 ≈ 0.67. After 15 turns the count stays at 0 and the guides are hidden.
            if(direction != Direction.None && _controlVisibility == Visibility.Fading && _visibilityFadingCount > 0)
            {
                _visibilityFadingCount--;
            }
            return direction;
        }

        /// <summary>
        /// Halves the screen at the divider and allows only turns perpendicular to the current
        /// heading. When moving Up or Down, a press left or right of divider X gives Left or Right.
        /// When moving Left or Right, a press above or below divider Y gives Up or Down. A press
        /// exactly on the divider line, or a heading of None, gives None.
        /// </summary>
        private Direction ControlScheme_Tap(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                // Only the first touch's Pressed state is read, so holding or dragging a finger
                // produces no further turns.
                if (touch.State == TouchLocationState.Pressed)
                {
                    Direction currentDirection = _snake.GetDirection();

                    // The touch arrives in game coordinates and is converted to native so it can
                    // be compared with the native divider.
                    Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);

                    if (touchPosition.X < dividerPoint.X &&
                        (currentDirection == Direction.Up || currentDirection == Direction.Down))
                    {
                        newDirection = Direction.Left;
                        // This branch moves the grid's middle column and row to the head at once.
                        // In this scheme Update also moves them every frame while the highlight is
                        // visible.
                        var position = _camera.NativeToGame(_snake.GetPercentageHeadDrawPosition(), Vector2.One);
                        _highlightVertices[1].Position.X = position.X;
                        _highlightVertices[3].Position.Y = position.Y;
                        _highlightVertices[4].Position.X = position.X;
                        _highlightVertices[4].Position.Y = position.Y;
                        _highlightVertices[5].Position.Y = position.Y;
                        _highlightVertices[7].Position.X = position.X;
                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 6-0-1 and 6-1-7 cover the rectangle from the left edge to the
                        // split column, at full height.
                        _highlightIndices[0] = 6;
                        _highlightIndices[1] = 0;
                        _highlightIndices[2] = 1;
                        _highlightIndices[3] = 6;
                        _highlightIndices[4] = 1;
                        _highlightIndices[5] = 7;
                    }

                    if (touchPosition.X > dividerPoint.X &&
                        (currentDirection == Direction.Up || currentDirection == Direction.Down))
                    {
                        newDirection = Direction.Right;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 7-1-2 and 7-2-8 cover the rectangle from the split column to
                        // the right edge.
                        _highlightIndices[0] = 7;
                        _highlightIndices[1] = 1;
                        _highlightIndices[2] = 2;
                        _highlightIndices[3] = 7;
                        _highlightIndices[4] = 2;
                        _highlightIndices[5] = 8;
                    }

                    // The vertical checks require a horizontal heading, so they never overwrite a
                    // result from the horizontal checks above.
                    if (touchPosition.Y < dividerPoint.Y &&
                        (currentDirection == Direction.Left || currentDirection == Direction.Right))
                    {
                        newDirection = Direction.Up;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 3-0-2 and 3-2-5 cover the full-width band above the split row.
                        _highlightIndices[0] = 3;
                        _highlightIndices[1] = 0;
                        _highlightIndices[2] = 2;
                        _highlightIndices[3] = 3;
                        _highlightIndices[4] = 2;
                        _highlightIndices[5] = 5;
                    }

                    if (touchPosition.Y > dividerPoint.Y &&
                        (currentDirection == Direction.Left || currentDirection == Direction.Right))
                    {
                        newDirection = Direction.Down;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 6-3-5 and 6-5-8 cover the full-width band below the split row.
                        _highlightIndices[0] = 6;
                        _highlightIndices[1] = 3;
                        _highlightIndices[2] = 5;
                        _highlightIndices[3] = 6;
                        _highlightIndices[4] = 5;
                        _highlightIndices[5] = 8;
                    }
                }
            }
            return newDirection;
        }

        /// <summary>
        /// Splits the screen into four quadrants around the divider. Each quadrant offers two
        /// directions, and the snake's current axis picks the perpendicular one. Heading Up, a
        /// press top-left gives Left; heading Right, the same press gives Up. A press on a divider
        /// line fails the strict comparisons and falls to the bottom-right branch. A heading of
        /// None is treated as horizontal and still yields Up or Down.
        /// </summary>
        private Direction ControlScheme_TapCenter(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                if (touch.State == TouchLocationState.Pressed)
                {
                    Direction currentDirection = _snake.GetDirection();
                    Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);
                    // The highlight's split point is the native origin, while the hit test uses
                    // dividerPoint; the two coincide when the divider is ScreenCenter, since that
                    // places it at the native origin.
                    Vector2 centerPosition = _camera.NativeToGame(Vector2.Zero, Vector2.One);

                    if (touchPosition.X < dividerPoint.X && touchPosition.Y < dividerPoint.Y)
                    {
                        // Only the split coordinates used by this quadrant's triangles are moved;
                        // the other middle coordinates keep whatever an earlier call left.
                        _highlightVertices[1].Position.X = centerPosition.X;
                        _highlightVertices[3].Position.Y = centerPosition.Y;
                        _highlightVertices[4].Position.X = centerPosition.X;
                        _highlightVertices[4].Position.Y = centerPosition.Y;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 3-0-1 and 3-1-4 fill the top-left quadrant.
                        _highlightIndices[0] = 3;
                        _highlightIndices[1] = 0;
                        _highlightIndices[2] = 1;
                        _highlightIndices[3] = 3;
                        _highlightIndices[4] = 1;
                        _highlightIndices[5] = 4;

                        if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                        {
                            newDirection = Direction.Left;
                        }
                        else
                        {
                            newDirection = Direction.Up;
                        }
                    }
                    else if (touchPosition.X < dividerPoint.X && touchPosition.Y > dividerPoint.Y)
                    {
                        _highlightVertices[3].Position.Y = centerPosition.Y;
                        _highlightVertices[4].Position.X = centerPosition.X;
                        _highlightVertices[4].Position.Y = centerPosition.Y;
                        _highlightVertices[7].Position.X = centerPosition.X;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 6-3-4 and 6-4-7 fill the bottom-left quadrant.
                        _highlightIndices[0] = 6;
                        _highlightIndices[1] = 3;
                        _highlightIndices[2] = 4;
                        _highlightIndices[3] = 6;
                        _highlightIndices[4] = 4;
                        _highlightIndices[5] = 7;

                        if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                        {
                            newDirection = Direction.Left;
                        }
                        else
                        {
                            newDirection = Direction.Down;
                        }
                    }

                    else if (touchPosition.X > dividerPoint.X && touchPosition.Y < dividerPoint.Y)
                    {
                        _highlightVertices[1].Position.X = centerPosition.X;
                        _highlightVertices[4].Position.X = centerPosition.X;
                        _highlightVertices[4].Position.Y = centerPosition.Y;
                        _highlightVertices[5].Position.Y = centerPosition.Y;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 4-1-2 and 4-2-5 fill the top-right quadrant.
                        _highlightIndices[0] = 4;
                        _highlightIndices[1] = 1;
                        _highlightIndices[2] = 2;
                        _highlightIndices[3] = 4;
                        _highlightIndices[4] = 2;
                        _highlightIndices[5] = 5;

                        if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                        {
                            newDirection = Direction.Right;
                        }
                        else
                        {
                            newDirection = Direction.Up;
                        }
                    }
                    else
                    {
                        _highlightVertices[7].Position.X = centerPosition.X;
                        _highlightVertices[4].Position.X = centerPosition.X;
                        _highlightVertices[4].Position.Y = centerPosition.Y;
                        _highlightVertices[5].Position.Y = centerPosition.Y;

                        _highlightVertexCount = 9;
                        _highlightIndexCount = 6;
                        // Triangles 7-4-5 and 7-5-8 fill the bottom-right quadrant.
                        _highlightIndices[0] = 7;
                        _highlightIndices[1] = 4;
                        _highlightIndices[2] = 5;
                        _highlightIndices[3] = 7;
                        _highlightIndices[4] = 5;
                        _highlightIndices[5] = 8;

                        if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                        {
                            newDirection = Direction.Right;
                        }
                        else
                        {
                            newDirection = Direction.Down;
                        }
                    }
                }
            }
            return newDirection;
        }

        /// <summary>
        /// Splits the screen into four wedges along the diagonals through the divider. The larger
        /// of the x and y offsets decides whether the touch is in a side wedge or a top/bottom
        /// wedge. The highlight indices are written here and the wedge's direction is returned.
        /// </summary>
        private Direction ControlScheme_DiagonalsDPad(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                if (touch.State == TouchLocationState.Pressed)
                {
                    Direction currentDirection = _snake.GetDirection();

                    Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);
                    // With the divider at (0, 0), a touch at (30, -10) has |dx| 30 > |dy| 10, so
                    // it lies in a side wedge, and X > 0 gives Right if the snake is heading Up or
                    // Down. Equal offsets go to the top/bottom branch. A wedge parallel to the
                    // current heading yields None.
                    if(Math.Abs(touchPosition.X - dividerPoint.X) > Math.Abs(touchPosition.Y - dividerPoint.Y))
                    {
                        if (touchPosition.X < dividerPoint.X &&
                            (currentDirection == Direction.Up || currentDirection == Direction.Down))
                        {
                            newDirection = Direction.Left;
                            // Each triple names one triangle meeting at centre vertex 4: 6-0-4 is
                            // the left wedge, 8-4-2 the right, 2-0-4 the top and 6-4-8 the bottom.
                            _highlightIndices[0] = 6;
                            _highlightIndices[1] = 0;
                            _highlightIndices[2] = 4;
                        }

                        if (touchPosition.X > dividerPoint.X &&
                             (currentDirection == Direction.Up || currentDirection == Direction.Down))
                        {
                            newDirection = Direction.Right;
                            _highlightIndices[0] = 8;
                            _highlightIndices[1] = 4;
                            _highlightIndices[2] = 2;
                        }
                    }
                    else
                    {
                        if (touchPosition.Y < dividerPoint.Y &&
                            (currentDirection == Direction.Left || currentDirection == Direction.Right))
                        {
                            newDirection = Direction.Up;
                            _highlightIndices[0] = 2;
                            _highlightIndices[1] = 0;
                            _highlightIndices[2] = 4;
                        }

                        if (touchPosition.Y > dividerPoint.Y &&
                            (currentDirection == Direction.Left || currentDirection == Direction.Right))
                        {
                            newDirection = Direction.Down;
                            _highlightIndices[0] = 6;
                            _highlightIndices[1] = 4;
                            _highlightIndices[2] = 8;
                        }
                    }
                }
            }
            return newDirection;
        }

        /// <summary>
        /// Divides the display into four triangles by the lines from the divider to the display
        /// corners. Two rectangles first find the touch's quadrant, then a cross-product sign
        /// decides which side of that corner's diagonal the touch lies on. A result equal to the
        /// current heading, or to the DirLookup.DirToInverse entry for it, is then discarded. A
        /// surviving turn comes with a one-triangle highlight centred on the native origin.
        /// </summary>
        private Direction ControlScheme_CornersDPad(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                if (touch.State == TouchLocationState.Pressed)
                {
                    Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);
                    Point touchPostition = new Point((int)touchPosition.X, (int)touchPosition.Y);
                    Rectangle displayBoundsNative = _camera.GetDisplayBoundsAsNative();
                    // Top part of the display, from its top edge down to divider Y.
                    Rectangle halfVertical = new Rectangle(displayBoundsNative.X, displayBoundsNative.Y,
                        displayBoundsNative.Width, (int)dividerPoint.Y - displayBoundsNative.Y);
                    // Left part of the display, from its left edge across to divider X.
                    // Rectangle.Contains includes the left and top edges but not the right and
                    // bottom ones, so a touch on the divider row or column counts as lower or
                    // right. A touch outside the display misses both rectangles and lands in the
                    // bottom-right branch.
                    Rectangle halfHorizontal = new Rectangle(displayBoundsNative.X, displayBoundsNative.Y,
                        (int)dividerPoint.X - displayBoundsNative.X, displayBoundsNative.Height);

                    if (halfVertical.Contains(touchPostition))
                    {
                        if (halfHorizontal.Contains(touchPostition))
                        {
                            var cornerVector = new Vector2((float)displayBoundsNative.X, (float)displayBoundsNative.Y);
                            // 2D cross product of (divider − corner) and (touch − corner). With
                            // display (-200, -300, 400, 600) and divider (0, 0), the corner is
                            // (-200, -300) and d−c is (200, 300). Touch (-150, -50) gives t−c (50,
                            // 250) and 200·250 − 300·50 = 35000, positive, so Left. Touch (-50,
                            // -250) gives 200·50 − 300·150 = −35000, so Up.
                            var crossProduct = (dividerPoint.X - cornerVector.X) * (touchPosition.Y - cornerVector.Y) -
                                               (dividerPoint.Y - cornerVector.Y) * (touchPosition.X - cornerVector.X);
                            var sign = Math.Sign(crossProduct);
                            // A touch exactly on the diagonal gives sign 0 and takes the else
                            // branch.
                            if (sign == 1)
                            {
                                newDirection = Direction.Left;
                                _highlightIndices[0] = 6;
                                _highlightIndices[1] = 0;
                                _highlightIndices[2] = 4;
                            }
                            else
                            {
                                newDirection = Direction.Up;
                                _highlightIndices[0] = 0;
                                _highlightIndices[1] = 2;
                                _highlightIndices[2] = 4;
                            }
                        }
                        else
                        {
                            // The top-right quadrant measures against the top-right corner: a
                            // positive sign gives Up, otherwise Right.
                            var cornerVector = new Vector2((float)(displayBoundsNative.X + displayBoundsNative.Width), (float)displayBoundsNative.Y);
                            var crossProduct = (dividerPoint.X - cornerVector.X) * (touchPosition.Y - cornerVector.Y) -
                                               (dividerPoint.Y - cornerVector.Y) * (touchPosition.X - cornerVector.X);
                            var sign = Math.Sign(crossProduct);
                            if (sign == 1)
                            {
                                newDirection = Direction.Up;
                                _highlightIndices[0] = 0;
                                _highlightIndices[1] = 2;
                                _highlightIndices[2] = 4;
                            }
                            else
                            {
                                newDirection = Direction.Right;
                                _highlightIndices[0] = 8;
                                _highlightIndices[1] = 4;
                                _highlightIndices[2] = 2;

                            }
                        }
                    }
                    else
                    {
                        if (halfHorizontal.Contains(touchPostition))
                        {
                            // The bottom-left quadrant measures against the bottom-left corner: a
                            // positive sign gives Down, otherwise Left.
                            var cornerVector = new Vector2((float)displayBoundsNative.X, (float)(displayBoundsNative.Y + displayBoundsNative.Height));
                            var crossProduct = (dividerPoint.X - cornerVector.X) * (touchPosition.Y - cornerVector.Y) -
                                               (dividerPoint.Y - cornerVector.Y) * (touchPosition.X - cornerVector.X);
                            var sign = Math.Sign(crossProduct);
                            if (sign == 1)
                            {
                                newDirection = Direction.Down;
                                _highlightIndices[0] = 6;
                                _highlightIndices[1] = 4;
                                _highlightIndices[2] = 8;
                            }
                            else
                            {
                                newDirection = Direction.Left;
                                _highlightIndices[0] = 6;
                                _highlightIndices[1] = 0;
                                _highlightIndices[2] = 4;
                            }
                        }
                        else
                        {
                            // The bottom-right quadrant measures against the bottom-right corner:
                            // a positive sign gives Right, otherwise Down.
                            var cornerVector = new Vector2((float)(displayBoundsNative.X + displayBoundsNative.Width),
                                (float)(displayBoundsNative.Y + displayBoundsNative.Height));
                            var crossProduct = (dividerPoint.X - cornerVector.X) * (touchPosition.Y - cornerVector.Y) -
                                               (dividerPoint.Y - cornerVector.Y) * (touchPosition.X - cornerVector.X);
                            var sign = Math.Sign(crossProduct);
                            if (sign == 1)
                            {
                                newDirection = Direction.Right;
                                _highlightIndices[0] = 8;
                                _highlightIndices[1] = 4;
                                _highlightIndices[2] = 2;
                            }
                            else
                            {
                                newDirection = Direction.Down;
                                  _highlightIndices[0] = 6;
                                _highlightIndices[1] = 4;
                                _highlightIndices[2] = 8;
                            }
                        }
                    }

                }
            }

            Direction currentDirection = _snake.GetDirection();

            // Drops a turn straight ahead, or one matching the DirToInverse entry for the heading.
            // Highlight geometry is written only for a direction that survives this check.
            if (newDirection == currentDirection || (int)newDirection == DirLookup.DirToInverse[(int)currentDirection])
            {
                newDirection = Direction.None;
            }
            else if(newDirection != Direction.None)
            {
                // The middle column and row go to the native origin converted to game space, and
                // only three indices, a single triangle, are drawn.
                Vector2 position = _camera.NativeToGame(Vector2.Zero, Vector2.One);
                _highlightVertices[1].Position.X = position.X;
                _highlightVertices[3].Position.Y = position.Y;
                _highlightVertices[4].Position.X = position.X;
                _highlightVertices[4].Position.Y = position.Y;
                _highlightVertices[5].Position.Y = position.Y;
                _highlightVertices[7].Position.X = position.X;
                _highlightVertexCount = 9;
                _highlightIndexCount = 3;

            }
            return newDirection;
        }



        /// <summary>
        /// Maps a tap on one half of the screen to a counter-clockwise turn and on the other half
        /// to a clockwise turn, so the result is always perpendicular to the heading. It reacts to
        /// the first call that has any touch after a call with none, whatever that touch's state
        /// is, rather than to Pressed. Which half means a left turn depends on the device
        /// orientation.
        /// </summary>
        private Direction ControlScheme_Turn(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count == 0)
            {
                noTouch = true;
            }
            else if (noTouch)
            {

                noTouch = false;
                Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);
                Point touchPostition = new Point((int)touchPosition.X, (int)touchPosition.Y);
                Rectangle displayBoundsNative = _camera.GetDisplayBoundsAsNative();
                Rectangle turnRect = Rectangle.Empty;
                bool turnLeft = false;
                // Distances from the display's left and top edges to the divider; bounds X −240
                // with width 480 and divider X 0 give halfWidth 240.
                int halfWidth = (int)dividerPoint.X - displayBoundsNative.X;
                int halfHeight = (int)dividerPoint.Y - displayBoundsNative.Y;
                Vector2 position = _camera.NativeToGame(Vector2.Zero, Vector2.One);
                _highlightVertices[1].Position.X = position.X;
                _highlightVertices[3].Position.Y = position.Y;
                _highlightVertices[4].Position.X = position.X;
                _highlightVertices[4].Position.Y = position.Y;
                _highlightVertices[5].Position.Y = position.Y;
                _highlightVertices[7].Position.X = position.X;
                _highlightVertexCount = 9;
                _highlightIndexCount = 6;
                // The left-turn half per orientation is: PortraitUp left of divider X,
                // PortraitDown right of it, LandscapeLeft below divider Y and LandscapeRight above
                // it. An orientation matching none of these leaves turnLeft false, giving a
                // clockwise turn and keeping the indices from the last call.
                switch (_orientation)
                {
                    case (DeviceOrientation.PortraitUp):

                        // Left half: from the display's left edge, halfWidth wide, at full height.
                        if ((new Rectangle(displayBoundsNative.X, displayBoundsNative.Y, halfWidth, displayBoundsNative.Height)).Contains(touchPostition))
                        {
                            turnLeft = true;
                            _highlightIndices[0] = 6;
                            _highlightIndices[1] = 0;
                            _highlightIndices[2] = 1;
                            _highlightIndices[3] = 6;
                            _highlightIndices[4] = 1;
                            _highlightIndices[5] = 7;
                        }
                        else
                        {
                            turnLeft = false;
                            _highlightIndices[0] = 7;
                            _highlightIndices[1] = 1;
                            _highlightIndices[2] = 2;
                            _highlightIndices[3] = 7;
                            _highlightIndices[4] = 2;
                            _highlightIndices[5] = 8;
                        }
                        break;
                    case (DeviceOrientation.PortraitDown):
                        // Right half: from divider X to the right edge, width − halfWidth wide.
                        if ((new Rectangle((int)dividerPoint.X, displayBoundsNative.Y, displayBoundsNative.Width - halfWidth,
                            displayBoundsNative.Height)).Contains(touchPostition))
                        {
                            turnLeft = true;
                            _highlightIndices[0] = 7;
                            _highlightIndices[1] = 1;
                            _highlightIndices[2] = 2;
                            _highlightIndices[3] = 7;
                            _highlightIndices[4] = 2;
                            _highlightIndices[5] = 8;
                        }
                        else
                        {
                            turnLeft = false;
                            _highlightIndices[0] = 6;
                            _highlightIndices[1] = 0;
                            _highlightIndices[2] = 1;
                            _highlightIndices[3] = 6;
                            _highlightIndices[4] = 1;
                            _highlightIndices[5] = 7;
                        }
                        break;
                    case (DeviceOrientation.LandscapeLeft):
                        // Bottom half: from divider Y to the bottom edge, height − halfHeight
                        // tall.
                        if ((new Rectangle(displayBoundsNative.X, (int)dividerPoint.Y, displayBoundsNative.Width,
                            displayBoundsNative.Height - halfHeight)).Contains(touchPostition))
                        {
                            turnLeft = true;
                            _highlightIndices[0] = 6;
                            _highlightIndices[1] = 3;
                            _highlightIndices[2] = 5;
                            _highlightIndices[3] = 6;
                            _highlightIndices[4] = 5;
                            _highlightIndices[5] = 8;
                        }
                        else
                        {
                            turnLeft = false;
                            _highlightIndices[0] = 3;
                            _highlightIndices[1] = 0;
                            _highlightIndices[2] = 2;
                            _highlightIndices[3] = 3;
                            _highlightIndices[4] = 2;
                            _highlightIndices[5] = 5;
                        }
                        break;
                    case (DeviceOrientation.LandscapeRight):
                        // Top half: from the top edge down to divider Y, halfHeight tall.
                        if ((new Rectangle(displayBoundsNative.X, displayBoundsNative.Y, displayBoundsNative.Width,
                            halfHeight)).Contains(touchPostition))
                        {
                            turnLeft = true;
                            _highlightIndices[0] = 3;
                            _highlightIndices[1] = 0;
                            _highlightIndices[2] = 2;
                            _highlightIndices[3] = 3;
                            _highlightIndices[4] = 2;
                            _highlightIndices[5] = 5;
                        }
                        else
                        {
                            turnLeft = false;
                            _highlightIndices[0] = 6;
                            _highlightIndices[1] = 3;
                            _highlightIndices[2] = 5;
                            _highlightIndices[3] = 6;
                            _highlightIndices[4] = 5;
                            _highlightIndices[5] = 8;
                        }
                        break;
                }
                // turnLeft rotates counter-clockwise (Up→Left→Down→Right→Up), otherwise the turn
                // is clockwise. A heading outside the four, such as None, matches no case and
                // gives None.
                if (turnLeft)
                {
                    switch (_snake.GetDirection())
                    {
                        case Direction.Up:
                            newDirection = Direction.Left;
                            break;
                        case Direction.Right:
                            newDirection = Direction.Up;
                            break;
                        case Direction.Down:
                            newDirection = Direction.Right;
                            break;
                        case Direction.Left:
                            newDirection = Direction.Down;
                            break;
                    }
                }
                else
                {
                    switch (_snake.GetDirection())
                    {
                        case Direction.Up:
                            newDirection = Direction.Right;
                            break;
                        case Direction.Right:
                            newDirection = Direction.Down;
                            break;
                        case Direction.Down:
                            newDirection = Direction.Left;
                            break;
                        case Direction.Left:
                            newDirection = Direction.Up;
                            break;
                    }
                }
            }
            return newDirection;
        }

        /// <summary>
        /// Hit-tests a diamond of four round buttons near the bottom centre of the display, the
        /// layout the TapSmallDPad case of Draw renders. The touch is converted with MenuToNative
        /// rather than GameToNative. Only the two buttons perpendicular to the heading are tested,
        /// and if both are in range the one listed first wins. The dividerPoint argument is not
        /// read.
        /// </summary>
        private Direction ControlScheme_ButtonDPad(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;

            if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                if (touch.State == TouchLocationState.Pressed)
                {
                    Direction currentDirection = _snake.GetDirection();

                    Vector2 touchPosition = _camera.MenuToNative(input.TouchState[0].Position);
                    Rectangle displayBoundsNative = _camera.GetDisplayBoundsAsNative();
                    // Hit radius is twice the scaled button radius; 32 × 1.0 × 2 = 64.
                    float accuracy = _guideButtonOrigin.X * _dPadScale * 2;

                    var topLeft = new Vector2((float)displayBoundsNative.X, (float)displayBoundsNative.Y);
                    var bottomRight = new Vector2((float)displayBoundsNative.Right, (float)displayBoundsNative.Bottom);
                    var center = new Vector2((float)displayBoundsNative.Center.X, (float)displayBoundsNative.Center.Y);

                    // With radius 32, scale 1, display centre X 0 and bottom 400, the bottom
                    // button is (0, 368) and up is (0, 240). Right is up + (64, 64) = (64, 304)
                    // and left is bottom − (64, 64) = (−64, 304), a diamond around (0, 304).
                    var bottomButton = new Vector2(center.X, bottomRight.Y - _guideButtonOrigin.Y * _dPadScale);
                    var upButton = bottomButton;
                    upButton.Y -= _guideButtonOrigin.Y * 4 * _dPadScale;
                    var rightButton = upButton + (_guideButtonOrigin * 2 * _dPadScale);
                    var leftButton = bottomButton - (_guideButtonOrigin * 2 * _dPadScale);

                    if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                    {

                        if (Vector2.Distance(leftButton, touchPosition) < accuracy)
                        {
                            newDirection = Direction.Left;
                        }
                        else if (Vector2.Distance(rightButton, touchPosition) < accuracy)
                        {
                            newDirection = Direction.Right;
                        }
                    }
                    else if(currentDirection == Direction.Left || currentDirection == Direction.Right)
                    {
                        if (Vector2.Distance(upButton, touchPosition) < accuracy)
                        {
                            newDirection = Direction.Up;
                        }
                        else if(Vector2.Distance(bottomButton, touchPosition) < accuracy)
                        {
                            newDirection = Direction.Down;
                        }
                    }

                }
            }
            return newDirection;
        }

        /// <summary>
        /// Tracks a drag of the first touch and turns it into directions. Pressed starts a new
        /// queue at the touch point, and each Moved event appends a point, keeps at most
        /// _touchEventSpan and measures from the oldest to the newest. A dominant perpendicular
        /// swipe beyond _moveThreshold turns that way. A dominant swipe against the heading is a
        /// U-turn over two calls: this call returns a perpendicular direction and stores the
        /// reverse for the next call.
        /// </summary>
        private Direction ControlScheme_Swipe(InputState input)
        {
            Direction newDirection = Direction.None;
            Vector2 swipeDelta = Vector2.Zero;
            // A pending second half of a U-turn is returned on its own, even with no finger down,
            // and then cleared, so input is not read on that call.
            if (_swipeUTurnDirection != Direction.None)
            {
                newDirection = _swipeUTurnDirection;
                _swipeUTurnDirection = Direction.None;
            }
            else if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                if (touch.State == TouchLocationState.Moved)
                {
                    Direction currentDirection = _snake.GetDirection();
                    Vector2 snakeHead = _snake.GetHeadDrawPosition();
                    Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);
                    if (!_ignoreSwipe)
                    {
                        _touchEventQueue.Enqueue(touchPosition);
                        // Drops the oldest sample once more than ten are held, so the measured
                        // span slides along a long drag.
                        if (_touchEventQueue.Count > _touchEventSpan)
                        {
                            _touchEventQueue.Dequeue();
                        }
                        // First is the oldest kept point and Last the newest; the Enqueue just
                        // above guarantees the queue is not empty.
                        Vector2 startSwipe = _touchEventQueue.First();
                        swipeDelta = _touchEventQueue.Last() - startSwipe;
                        var xSwipe = Math.Abs(swipeDelta.X);
                        var ySwipe = Math.Abs(swipeDelta.Y);
                        // Heading Up with threshold 96, first (0, 0) and last (10, 120): |Y|
                        // dominates and 120 > 96, so this is a reverse swipe. Down is stored for
                        // the next call, and this call returns Left or Right by whether the swipe
                        // started left of the head's X. A swipe along the heading, here negative
                        // Y, matches nothing and returns None.
                        if (currentDirection == Direction.Up)
                        {
                            // Ties between the axes fall to the vertical branch, which for an Up
                            // heading reacts only to a reverse swipe.
                            if (xSwipe > ySwipe)
                            {
                                if (swipeDelta.X > _moveThreshold)
                                {
                                    newDirection = Direction.Right;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                                else if (swipeDelta.X < -_moveThreshold)
                                {
                                    newDirection = Direction.Left;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                            }
                            else if (swipeDelta.Y > _moveThreshold)
                            {
                                _swipeUTurnDirection = Direction.Down;
                                // The side of the head the swipe started on chooses which way the
                                // U-turn loops before the stored reverse direction is applied.
                                if (startSwipe.X < snakeHead.X)
                                {
                                    newDirection = Direction.Left;
                                }
                                else
                                {
                                    newDirection = Direction.Right;
                                }
                                _touchEventQueue.Clear();
                                _ignoreSwipe = true;
                            }
                        }
                        else if (currentDirection == Direction.Down)
                        {
                            if (xSwipe > ySwipe)
                            {
                                if (swipeDelta.X > _moveThreshold)
                                {
                                    newDirection = Direction.Right;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                                else if (swipeDelta.X < -_moveThreshold)
                                {
                                    newDirection = Direction.Left;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                            }
                            else if (swipeDelta.Y < -_moveThreshold)
                            {
                                _swipeUTurnDirection = Direction.Up;
                                if (startSwipe.X < snakeHead.X)
                                {
                                    newDirection = Direction.Left;
                                }
                                else
                                {
                                    newDirection = Direction.Right;
                                }
                                _touchEventQueue.Clear();
                                _ignoreSwipe = true;
                            }
                        }
                        else if (currentDirection == Direction.Left)
                        {
                            if (ySwipe > xSwipe)
                            {
                                if (swipeDelta.Y > _moveThreshold)
                                {
                                    newDirection = Direction.Down;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                                else if (swipeDelta.Y < -_moveThreshold)
                                {
                                    newDirection = Direction.Up;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                            }
                            else if (swipeDelta.X > _moveThreshold)
                            {
                                _swipeUTurnDirection = Direction.Right;
                                if (startSwipe.Y < snakeHead.Y)
                                {
                                    newDirection = Direction.Up;
                                }
                                else
                                {
                                    newDirection = Direction.Down;
                                }
                                _touchEventQueue.Clear();
                                _ignoreSwipe = true;
                            }
                        }
                        else
                        {
                            if (ySwipe > xSwipe)
                            {
                                if (swipeDelta.Y > _moveThreshold)
                                {
                                    newDirection = Direction.Down;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                                else if (swipeDelta.Y < -_moveThreshold)
                                {
                                    newDirection = Direction.Up;
                                    _touchEventQueue.Clear();
                                    _ignoreSwipe = true;
                                }
                            }
                            else if (swipeDelta.X < -_moveThreshold)
                            {
                                _swipeUTurnDirection = Direction.Left;
                                if (startSwipe.Y < snakeHead.Y)
                                {
                                    newDirection = Direction.Up;
                                }
                                else
                                {
                                    newDirection = Direction.Down;
                                }
                                _touchEventQueue.Clear();
                                _ignoreSwipe = true;
                            }
                        }
                    }
                }
                else if (touch.State == TouchLocationState.Pressed)
                {
                    // Pressed resets the sample queue to the new touch point and re-arms swipe
                    // detection.
                    Vector2 touchPosition = _camera.GameToNative(input.TouchState[0].Position, Vector2.One);
                    _touchEventQueue.Clear();
                    _touchEventQueue.Enqueue(touchPosition);
                    _ignoreSwipe = false;
                }
                else if (input.TouchState[0].State == TouchLocationState.Released)
                {
                    // Released clears the queue and re-arms detection; other touch states change
                    // nothing here.
                    _touchEventQueue.Clear();
                    _ignoreSwipe = false;
                }
            }
            return newDirection;
        }

        /// <summary>
        /// Two round buttons sit at opposite sides of the display, and which button sits where
        /// depends on the device orientation. A press within a button's hit radius returns one of
        /// that button's two directions, chosen by the snake's current axis, so the result is
        /// always perpendicular. Both buttons are tested, so where their circles overlap the second
        /// check overwrites the first. The positions match the Tap2Button case in Draw.
        /// </summary>
        private Direction ControlScheme_Tap2Buttons(InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count > 0)
            {
                TouchLocation touch = input.TouchState[0];
                if (touch.State == TouchLocationState.Pressed)
                {
                    Direction currentDirection = _snake.GetDirection();
                    var touchPosition = _camera.MenuToNative(input.TouchState[0].Position);

                    var guideButtonOffset = new Vector2(_guideButtonOrigin.X, _guideButtonOrigin.Y) * _dPadScale;
                    // Inset of 70 units along one axis, the same value as _guideThickness in Draw.
                    var boundingBoxOrientationSwapDistance = 70;
                    float accuracy = guideButtonOffset.X * 2;

                    var displayBoundsNative = _camera.GetDisplayBoundsAsNative();
                    var topLeft = new Vector2((float)displayBoundsNative.X, (float)displayBoundsNative.Y);
                    var bottomRight = new Vector2((float)displayBoundsNative.Right, (float)displayBoundsNative.Bottom);
                    var center = new Vector2((float)displayBoundsNative.Center.X, (float)displayBoundsNative.Center.Y);

                    Vector2 upAndClockwiseOrFlipped = Vector2.Zero;
                    Vector2 downAndCounterClockwiseOrFlipped = Vector2.Zero;

                    // As vertical-heading / horizontal-heading pairs: PortraitUp gives first
                    // Right/Up and second Left/Down. PortraitDown gives first Left/Down and second
                    // Right/Up. LandscapeLeft gives first Left/Up and second Right/Down.
                    // LandscapeRight gives first Right/Down and second Left/Up. Any other
                    // orientation tests no button and returns None.
                    switch (_orientation)
                    {
                        case (DeviceOrientation.PortraitUp):
                            // PortraitUp with display (−240, −400, 480, 800), radius 32 and scale
                            // 1 puts the first button at (240 − 32, −400 + 70 + 32) = (208, −298).
                            // The second sits at (−240 + 32, 400 − 70 − 32) = (−208, 298).
                            upAndClockwiseOrFlipped = new Vector2(
                                bottomRight.X - guideButtonOffset.X,
                                topLeft.Y + boundingBoxOrientationSwapDistance + guideButtonOffset.Y);

                            downAndCounterClockwiseOrFlipped = new Vector2(
                                topLeft.X + guideButtonOffset.X,
                                bottomRight.Y - boundingBoxOrientationSwapDistance - guideButtonOffset.Y);

                            if (Vector2.Distance(upAndClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Right;
                                }
                                else
                                {
                                    newDirection = Direction.Up;
                                }
                            }

                            if (Vector2.Distance(downAndCounterClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Left;
                                }
                                else
                                {
                                    newDirection = Direction.Down;
                                }
                            }
                            break;

                        case (DeviceOrientation.PortraitDown):

                            upAndClockwiseOrFlipped = new Vector2(topLeft.X + guideButtonOffset.X,
                               bottomRight.Y - boundingBoxOrientationSwapDistance - guideButtonOffset.Y);

                            downAndCounterClockwiseOrFlipped = new Vector2(
                                bottomRight.X - guideButtonOffset.X,
                                topLeft.Y + boundingBoxOrientationSwapDistance + guideButtonOffset.Y);

                            if (Vector2.Distance(upAndClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Left;
                                }
                                else
                                {
                                    newDirection = Direction.Down;
                                }
                            }

                            if (Vector2.Distance(downAndCounterClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Right;
                                }
                                else
                                {
                                    newDirection = Direction.Up;
                                }
                            }
                            break;
                        case (DeviceOrientation.LandscapeLeft):

                            upAndClockwiseOrFlipped = new Vector2(
                                topLeft.X + boundingBoxOrientationSwapDistance + guideButtonOffset.X,
                                topLeft.Y + guideButtonOffset.Y);

                            downAndCounterClockwiseOrFlipped = new Vector2(
                                bottomRight.X - boundingBoxOrientationSwapDistance - guideButtonOffset.X,
                                bottomRight.Y - guideButtonOffset.Y);
                            if (Vector2.Distance(upAndClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Left;
                                }
                                else
                                {
                                    newDirection = Direction.Up;
                                }
                            }

                            if (Vector2.Distance(downAndCounterClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Right;
                                }
                                else
                                {
                                    newDirection = Direction.Down;
                                }
                            }
                            break;

                        case (DeviceOrientation.LandscapeRight):
                            upAndClockwiseOrFlipped = new Vector2(
                               bottomRight.X - boundingBoxOrientationSwapDistance - guideButtonOffset.X,
                               bottomRight.Y - guideButtonOffset.Y);

                            downAndCounterClockwiseOrFlipped = new Vector2(
                                topLeft.X + boundingBoxOrientationSwapDistance + guideButtonOffset.X,
                                topLeft.Y + guideButtonOffset.Y);

                            if (Vector2.Distance(upAndClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Right;
                                }
                                else
                                {
                                    newDirection = Direction.Down;
                                }
                            }

                            if (Vector2.Distance(downAndCounterClockwiseOrFlipped, touchPosition) < accuracy)
                            {
                                if (currentDirection == Direction.Up || currentDirection == Direction.Down)
                                {
                                    newDirection = Direction.Left;
                                }
                                else
                                {
                                    newDirection = Direction.Up;
                                }
                            }
                            break;
                    }
                }
            }
            

            return newDirection;
        }

        /// <summary>
        /// Has the shared handler shape and reads the first touch's state, but returns
        /// Direction.None in every case.
        /// </summary>
        private Direction ControlScheme_Template(GameTime gameTime, InputState input, Vector2 dividerPoint)
        {
            Direction newDirection = Direction.None;
            if (input.TouchState.Count > 0)
            {
                var touch = input.TouchState[0].State;
            }
            return newDirection;
        }


        #region Drawing

        /// <summary>
        /// Renders the active scheme's guides, then the triangle highlight. Guide alpha follows the
        /// visibility setting. Sprites are placed from native display bounds through hudMatrix,
        /// while lines go through the primitive batch in game space. Each case begins and ends its
        /// own SpriteBatch pass, so the batch passed in must not already be between Begin and End,
        /// or Begin throws.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, Matrix hudMatrix)
        {
            float visibilityPercentage = 1.0f;
            switch (_controlVisibility)
            {
                case Visibility.Off:
                    visibilityPercentage = 0f;
                    break;
                case Visibility.Fading:
                    // A count of 6 out of 15 steps gives 0.4.
                    visibilityPercentage = _visibilityFadingCount/(float)_visibilityFadingSteps;
                    break;
                default:
                    visibilityPercentage = 1.0f;
                    break;
            }
            // Divider lines are drawn in game space, so the native divider is converted here.
            var dividerPosition = _camera.NativeToGame(_dividerPosition, Vector2.One);
            var highLightTint = Color.White*0.5f*visibilityPercentage;
            var buttonTint = Color.White*0.15f*visibilityPercentage;
            // Fixed 20% white for the small d-pad and two-button art, not scaled by visibility, so
            // those buttons remain visible even when Visibility is Off.
            var detail = Color.White*0.2f;
            switch (_controlScheme)
            {
                case Scheme.TapSnakeHead:
                    if (visibilityPercentage > 0)
                    {
                        

                        // Highlighter behind the snake
                        var snakeHeadPostion = _snake.GetHeadDrawPosition()*_camera.GameZoom;
                        var leftHighlightTint = highLightTint;
                        var rightHighlightTint = highLightTint;
                        var direction = _snake.GetDirection();
                        var displayBounds = _camera.GetDisplayBoundsAsNative();
                        var center = new Vector2((float) displayBounds.Center.X, (float) displayBounds.Center.Y);
                        var doubleButtonOrigin = _guideButtonOrigin*2f;
                        Vector2 firstButton;
                        Vector2 secondButton;
                        float firstRotation;
                        float secondRotation;
                        // With a vertical heading, arrows sit on the centre row 3 radii either
                        // side of the head's X, rotated 270° and 90°, and the horizontal line is
                        // dimmed to 10%. A horizontal heading uses the centre column and dims the
                        // vertical line instead. With radius 32, the arrows sit 96 units from the
                        // head.
                        if (direction == Direction.Up || direction == Direction.Down)
                        {
                            rightHighlightTint *= 0.1f;
                            firstButton = new Vector2(
                                snakeHeadPostion.X - _guideButtonOrigin.X - doubleButtonOrigin.X, center.Y);
                            secondButton = new Vector2(
                                snakeHeadPostion.X + _guideButtonOrigin.X + doubleButtonOrigin.X, center.Y);
                            firstRotation = MathHelper.ToRadians(270);
                            secondRotation = MathHelper.ToRadians(90);
                        }
                        else
                        {
                            leftHighlightTint *= 0.1f;
                            firstButton = new Vector2(center.X,
                                snakeHeadPostion.Y - _guideButtonOrigin.Y - doubleButtonOrigin.Y);
                            secondButton = new Vector2(center.X,
                                snakeHeadPostion.Y + _guideButtonOrigin.Y + doubleButtonOrigin.Y);
                            firstRotation = MathHelper.ToRadians(0);
                            secondRotation = MathHelper.ToRadians(180);
                        }
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null,
                            hudMatrix);
                        spriteBatch.Draw(_spriteSheet, firstButton, _dirGuideRect, buttonTint, firstRotation,
                            _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, secondButton, _dirGuideRect, buttonTint, secondRotation,
                            _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                        spriteBatch.End();

                        _primitiveBatch.Begin(PrimitiveType.LineList);
                        // The first pair is the vertical line through divider X, tinted
                        // leftHighlightTint; the second pair is the horizontal line through
                        // divider Y, tinted rightHighlightTint.
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, 0), leftHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, _graphicsDevice.Viewport.Height),
                            leftHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(0, dividerPosition.Y), rightHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(_graphicsDevice.Viewport.Width, dividerPosition.Y),
                            rightHighlightTint);
                        _primitiveBatch.End();
                    }
                    break;
                case Scheme.TapCenter:
                    if (visibilityPercentage > 0)
                    {
                        var zero = Vector2.Zero;
                        var leftHighlightTint = highLightTint;
                        var rightHighlightTint = highLightTint;
                        var direction = _snake.GetDirection();
                        var displayBounds = _camera.GetDisplayBoundsAsNative();
                        var center = new Vector2((float)displayBounds.Center.X, (float)displayBounds.Center.Y);
                        // The initial ×4 is overwritten in both components: each offset becomes
                        // 80% of a quarter of the display, so a width of 480 gives 0.25 × 480 ×
                        // 0.8 = 96.
                        var doubleButtonOrigin = _guideButtonOrigin * 4;
                        doubleButtonOrigin.X = (displayBounds.Width * 0.25f) * 0.8f;
                        doubleButtonOrigin.Y = (displayBounds.Height * 0.25f) * 0.8f;
                        var upLeftButton = new Vector2(center.X - doubleButtonOrigin.X, center.Y - doubleButtonOrigin.Y);
                        var upRightButton = new Vector2(zero.X - doubleButtonOrigin.X, center.Y + doubleButtonOrigin.Y);
                        var downLeftButton = new Vector2(zero.X + doubleButtonOrigin.X, center.Y - doubleButtonOrigin.Y);
                        var downRightButton = new Vector2(zero.X + doubleButtonOrigin.X, center.Y + doubleButtonOrigin.Y);
                        float upLeftRotation;
                        float upRightRotation;
                        float downLeftRotation;
                        float downRightRotation;
                        // Arrow rotations show the two directions a quadrant can give, sideways
                        // arrows for a vertical heading and up/down arrows for a horizontal one.
                        // The split line for the unused axis is dimmed to 30%.
                        if (direction == Direction.Up || direction == Direction.Down)
                        {
                            rightHighlightTint *= 0.3f;
                            upLeftRotation = MathHelper.ToRadians(270);
                            upRightRotation = MathHelper.ToRadians(270);
                            downLeftRotation = MathHelper.ToRadians(90);
                            downRightRotation = MathHelper.ToRadians(90);
                        }
                        else
                        {
                            leftHighlightTint *= 0.3f;
                            upLeftRotation = MathHelper.ToRadians(0);
                            upRightRotation = MathHelper.ToRadians(180);
                            downLeftRotation = MathHelper.ToRadians(0);
                            downRightRotation = MathHelper.ToRadians(180);
                        }
                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                        spriteBatch.Draw(_spriteSheet, upLeftButton, _dirGuideRect, buttonTint, upLeftRotation, _guideButtonOrigin, 2f,
                                    SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, upRightButton, _dirGuideRect, buttonTint, upRightRotation, _guideButtonOrigin, 2f,
                                    SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, downLeftButton, _dirGuideRect, buttonTint, downLeftRotation, _guideButtonOrigin, 2f,
                                    SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, downRightButton, _dirGuideRect, buttonTint, downRightRotation, _guideButtonOrigin, 2f,
                                    SpriteEffects.None, 0.5f);
                        spriteBatch.End();

                        _primitiveBatch.Begin(PrimitiveType.LineList);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, 0), leftHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, _graphicsDevice.Viewport.Height),
                                                  leftHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(0, dividerPosition.Y), rightHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(_graphicsDevice.Viewport.Width, dividerPosition.Y),
                                                  rightHighlightTint);
                        _primitiveBatch.End();
                    }
                break;
                // Draws one split line along the axis that separates the two turn halves, and two
                // turn arrows 4 radii either side of the display centre, rotated to the heading.
                // The mirrored arrow's offset has the same sign as the left-turn half in
                // ControlScheme_Turn. That sign is negative X in PortraitUp, positive X in
                // PortraitDown, positive Y in LandscapeLeft and negative Y in LandscapeRight.
                case Scheme.TapTurn:
                    if (visibilityPercentage > 0)
                    {
                        var turnLineTint = highLightTint * 0.5f;
                        var turnBounds = _camera.GetDisplayBoundsAsNative();
                        var turnCenter = new Vector2((float)turnBounds.Center.X, (float)turnBounds.Center.Y);
                        float turnRotation = 0f;
                        // Rotation follows the heading: Up 0°, Right 90°, Down 180° and Left 270°.
                        // A heading of None leaves 0.
                        switch (_snake.GetDirection())
                        {
                            case Direction.Up:
                                turnRotation = 0f;
                                break;
                            case Direction.Down:
                                turnRotation = MathHelper.ToRadians(180);
                                break;
                            case Direction.Left:
                                turnRotation = MathHelper.ToRadians(270);
                                break;
                            case Direction.Right:
                                turnRotation = MathHelper.ToRadians(90);
                                break;
                        }
                        var turnOffset = _guideButtonOrigin * 4;
                        if (_orientation == DeviceOrientation.LandscapeLeft)
                        {
                            _primitiveBatch.Begin(PrimitiveType.LineList);
                            // Landscape draws the split along the cached viewport centre row and
                            // portrait along the centre column. Both use the viewport values read
                            // at construction rather than the divider.
                            _primitiveBatch.AddVertex(new Vector2(_left, _centerY), turnLineTint);
                            _primitiveBatch.AddVertex(new Vector2(_right, _centerY), turnLineTint);
                            _primitiveBatch.End();
                            var flippedTurnButton = new Vector2(turnCenter.X, turnCenter.Y + turnOffset.Y);
                            var plainTurnButton = new Vector2(turnCenter.X, turnCenter.Y - turnOffset.Y);
                            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                            spriteBatch.Draw(_spriteSheet, flippedTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.FlipHorizontally, 0.5f);
                            spriteBatch.Draw(_spriteSheet, plainTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                            spriteBatch.End();
                        }
                        else if (_orientation == DeviceOrientation.LandscapeRight)
                        {
                            _primitiveBatch.Begin(PrimitiveType.LineList);
                            _primitiveBatch.AddVertex(new Vector2(_left, _centerY), turnLineTint);
                            _primitiveBatch.AddVertex(new Vector2(_right, _centerY), turnLineTint);
                            _primitiveBatch.End();
                            var flippedTurnButton = new Vector2(turnCenter.X, turnCenter.Y - turnOffset.Y);
                            var plainTurnButton = new Vector2(turnCenter.X, turnCenter.Y + turnOffset.Y);
                            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                            spriteBatch.Draw(_spriteSheet, flippedTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.FlipHorizontally, 0.5f);
                            spriteBatch.Draw(_spriteSheet, plainTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                            spriteBatch.End();
                        }
                        else if (_orientation == DeviceOrientation.PortraitUp)
                        {
                            _primitiveBatch.Begin(PrimitiveType.LineList);
                            _primitiveBatch.AddVertex(new Vector2(_centerX, _top), turnLineTint);
                            _primitiveBatch.AddVertex(new Vector2(_centerX, _bottom), turnLineTint);
                            _primitiveBatch.End();
                            var flippedTurnButton = new Vector2(turnCenter.X - turnOffset.X, turnCenter.Y);
                            var plainTurnButton = new Vector2(turnCenter.X + turnOffset.X, turnCenter.Y);
                            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                            spriteBatch.Draw(_spriteSheet, flippedTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.FlipHorizontally, 0.5f);
                            spriteBatch.Draw(_spriteSheet, plainTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                            spriteBatch.End();
                        }
                        else if (_orientation == DeviceOrientation.PortraitDown)
                        {
                            _primitiveBatch.Begin(PrimitiveType.LineList);
                            _primitiveBatch.AddVertex(new Vector2(_centerX, _top), turnLineTint);
                            _primitiveBatch.AddVertex(new Vector2(_centerX, _bottom), turnLineTint);
                            _primitiveBatch.End();
                            var flippedTurnButton = new Vector2(turnCenter.X + turnOffset.X, turnCenter.Y);
                            var plainTurnButton = new Vector2(turnCenter.X - turnOffset.X, turnCenter.Y);
                            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                            spriteBatch.Draw(_spriteSheet, flippedTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.FlipHorizontally, 0.5f);
                            spriteBatch.Draw(_spriteSheet, plainTurnButton, _turnGuideRect, buttonTint, turnRotation, _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                            spriteBatch.End();
                        }
                    }
                    break;
                // Draws the four 45° diagonals through the divider that bound the wedges in
                // ControlScheme_DiagonalsDPad. Two reach the top edge at x = dx ∓ dy, and two
                // reach the bottom edge at x = dx + dy − H and x = dx − dy + H. A divider at (240,
                // 400) with height 800 gives endpoints (−160, 0), (640, 0), (−160, 800) and (640,
                // 800). The tint is scaled by visibility, so Off draws fully transparent lines.
                case Scheme.TapScreenDPad:
                    _primitiveBatch.Begin(PrimitiveType.LineList);
                    _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), highLightTint);
                    _primitiveBatch.AddVertex(new Vector2(dividerPosition.X - dividerPosition.Y, 0), highLightTint);
                    _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), highLightTint);
                    _primitiveBatch.AddVertex(new Vector2(dividerPosition.X + dividerPosition.Y, 0), highLightTint);
                    _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), highLightTint);
                    _primitiveBatch.AddVertex(
                        new Vector2(dividerPosition.X + dividerPosition.Y - _graphicsDevice.Viewport.Height,
                            _graphicsDevice.Viewport.Height), highLightTint);
                    _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), highLightTint);
                    _primitiveBatch.AddVertex(
                        new Vector2(dividerPosition.X - dividerPosition.Y + _graphicsDevice.Viewport.Height,
                            _graphicsDevice.Viewport.Height), highLightTint);
                    _primitiveBatch.End();
                    break;
                case Scheme.TapCorners:
                    if (visibilityPercentage > 0)
                    {
                        // Lines from the divider to the four viewport corners, at a fifth of the
                        // highlight tint, mark the triangles ControlScheme_CornersDPad tests.
                        var guideHighlightTint = highLightTint*0.2f;

                        _primitiveBatch.Begin(PrimitiveType.LineList);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(0 , 0), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(_graphicsDevice.Viewport.Width, 0), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(0, _graphicsDevice.Viewport.Height), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(dividerPosition.X, dividerPosition.Y), guideHighlightTint);
                        _primitiveBatch.AddVertex(new Vector2(_graphicsDevice.Viewport.Width, _graphicsDevice.Viewport.Height), guideHighlightTint);
                        _primitiveBatch.End();

                        // Arrows sit 5 radii left and right of centre (radius + 4 radii) and 9
                        // radii above and below (radius + 8 radii); radius 32 gives 160 and 288.
                        var doubleButtonOrigin = new Vector2(_guideButtonOrigin.X*4, _guideButtonOrigin.X*8);
                        var displayBounds = _camera.GetDisplayBoundsAsNative();
                        var topLeft = new Vector2((float) displayBounds.X, (float) displayBounds.Y);
                        var bottomRight = new Vector2((float) displayBounds.Right, (float) displayBounds.Bottom);
                        var center = new Vector2((float)displayBounds.Center.X, (float)displayBounds.Center.Y);
                        var up = new Vector2(center.X, center.Y - _guideButtonOrigin.Y - doubleButtonOrigin.Y);
                        var right = new Vector2(center.X + _guideButtonOrigin.X + doubleButtonOrigin.X, center.Y);
                        var down = new Vector2(center.X, center.Y + _guideButtonOrigin.Y + doubleButtonOrigin.Y);
                        var left = new Vector2(center.X - _guideButtonOrigin.X - doubleButtonOrigin.X, center.Y);

                        spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                        spriteBatch.Draw(_spriteSheet, up, _dirGuideRect, buttonTint, 0, _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, right, _dirGuideRect, buttonTint, MathHelper.ToRadians(90), _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, down, _dirGuideRect, buttonTint, MathHelper.ToRadians(180), _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                        spriteBatch.Draw(_spriteSheet, left, _dirGuideRect, buttonTint, MathHelper.ToRadians(270), _guideButtonOrigin, 2f, SpriteEffects.None, 0.5f);
                        spriteBatch.End();
                    }
                    break;
                // The same button diamond ControlScheme_ButtonDPad hit-tests, drawn at _dPadScale
                // with rotations of 0°, 90°, 180° and 270°. guideScreenOffset is zero, so it does
                // not shift the layout.
                case Scheme.TapSmallDPad:
                    var guideScreenOffset = Vector2.Zero;
                    var displayBoundsNative = _camera.GetDisplayBoundsAsNative();
                    var topLeftNative = new Vector2((float)displayBoundsNative.X, (float)displayBoundsNative.Y);
                    var bottomRightNative = new Vector2((float)displayBoundsNative.Right, (float)displayBoundsNative.Bottom);
                    var centerNative = new Vector2((float)displayBoundsNative.Center.X, (float)displayBoundsNative.Center.Y);

                    var bottomButton = new Vector2(centerNative.X, bottomRightNative.Y - _guideButtonOrigin.Y*_dPadScale - guideScreenOffset.Y);
                    var upButton = bottomButton;
                    upButton.Y -= _guideButtonOrigin.Y*4*_dPadScale;
                    var rightButton = upButton + (_guideButtonOrigin*2*_dPadScale);
                    var leftButton = bottomButton - (_guideButtonOrigin*2*_dPadScale);
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                    spriteBatch.Draw(_spriteSheet, upButton, _dirButtonRect, detail, 0, _guideButtonOrigin, _dPadScale, SpriteEffects.None, 0.5f);
                    spriteBatch.Draw(_spriteSheet, rightButton, _dirButtonRect, detail, MathHelper.ToRadians(90), _guideButtonOrigin, _dPadScale, SpriteEffects.None, 0.5f);
                    spriteBatch.Draw(_spriteSheet, bottomButton, _dirButtonRect, detail, MathHelper.ToRadians(180), _guideButtonOrigin, _dPadScale, SpriteEffects.None, 0.5f);
                    spriteBatch.Draw(_spriteSheet, leftButton, _dirButtonRect, detail, MathHelper.ToRadians(270), _guideButtonOrigin, _dPadScale, SpriteEffects.None, 0.5f);
                    spriteBatch.End();
                break;
                // Button positions repeat those in ControlScheme_Tap2Buttons, with 70 as the
                // inset, and each button is rotated per orientation. An orientation matching no
                // case leaves both buttons at Vector2.Zero with rotation 0.
                case Scheme.Tap2Button:
                    var _guideScreenOffset = _guideButtonOrigin * _dPadScale;
                    var _guideThickness = 70f;
                    var displayBounds2 = _camera.GetDisplayBoundsAsNative();
                    var topLeft2 = new Vector2((float) displayBounds2.X, (float) displayBounds2.Y);
                    var bottomRight2 = new Vector2((float) displayBounds2.Right, (float) displayBounds2.Bottom);
                    var center2 = new Vector2((float) displayBounds2.Center.X, (float) displayBounds2.Center.Y);
                    var leftUpButton = Vector2.Zero;
                    var rightDownButton = Vector2.Zero;
                    float leftUpButtonRotation = 0f;
                    float rightDownButtonRotation = 0f;

                    switch (_orientation)
                    {
                        case (DeviceOrientation.PortraitUp):
                            leftUpButton = new Vector2(
                                bottomRight2.X - _guideScreenOffset.X,
                                topLeft2.Y + _guideThickness + _guideScreenOffset.Y);
                            
                            rightDownButton = new Vector2(
                                topLeft2.X + _guideScreenOffset.X,
                                bottomRight2.Y - _guideThickness - _guideScreenOffset.Y);
                            
                            leftUpButtonRotation = MathHelper.ToRadians(0);
                            rightDownButtonRotation = MathHelper.ToRadians(180);
                            break;

                        case (DeviceOrientation.PortraitDown):
                            leftUpButton = new Vector2(
                                topLeft2.X + _guideScreenOffset.X,
                                bottomRight2.Y - _guideThickness - _guideScreenOffset.Y);
                            rightDownButton = new Vector2(bottomRight2.X - _guideScreenOffset.X,
                                topLeft2.Y + _guideThickness + _guideScreenOffset.Y);
                            
                            leftUpButtonRotation = MathHelper.ToRadians(180);
                            rightDownButtonRotation = MathHelper.ToRadians(0);
                            break;

                        case (DeviceOrientation.LandscapeLeft):
                            leftUpButton = new Vector2(
                                topLeft2.X + _guideThickness + _guideScreenOffset.X,
                                topLeft2.Y + _guideScreenOffset.Y);
                           
                            rightDownButton = new Vector2(
                                bottomRight2.X - _guideThickness - _guideScreenOffset.X,
                                bottomRight2.Y - _guideScreenOffset.Y);

                            leftUpButtonRotation = MathHelper.ToRadians(270);
                            rightDownButtonRotation = MathHelper.ToRadians(90);
                            break;

                        case (DeviceOrientation.LandscapeRight):
                            leftUpButton = new Vector2(
                                bottomRight2.X - _guideThickness - _guideScreenOffset.X,
                                bottomRight2.Y - _guideScreenOffset.Y);
                           
                            rightDownButton = new Vector2(
                                topLeft2.X + _guideThickness + _guideScreenOffset.X,
                                topLeft2.Y + _guideScreenOffset.Y);

                            leftUpButtonRotation = MathHelper.ToRadians(90);
                            rightDownButtonRotation = MathHelper.ToRadians(270);
                            break;
                    }
                    spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, hudMatrix);
                    spriteBatch.Draw(_spriteSheet, leftUpButton, _2DirButtonRect, detail, leftUpButtonRotation, _guideButtonOrigin, _dPadScale, SpriteEffects.None, 0.5f);
                    spriteBatch.Draw(_spriteSheet, rightDownButton, _2DirButtonRect, detail, rightDownButtonRotation, _guideButtonOrigin, _dPadScale, SpriteEffects.None, 0.5f);
                    spriteBatch.End();
                    break;
            }
            // The triangle highlight pass is skipped for TapSnakeHead and while the guides are
            // hidden. While the fade value is positive the grid is drawn, with index count / 3
            // giving the triangle count: 6 gives 2 and 3 gives 1. Once the fade reaches zero the
            // vertex count is cleared, so the highlight stays off until a handler writes new
            // geometry.
            if (visibilityPercentage > 0 && _highlightVertexCount > 0 && _controlScheme != Scheme.TapSnakeHead)
            {

                if (_highlightDirection.CurrentFloat > 0)
                {
                    // Applies the effect's first pass so the orthographic projection and vertex
                    // colours are active for the raw indexed draw call.
                    _basicEffect.CurrentTechnique.Passes[0].Apply();
                    _graphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, _highlightVertices, 0, _highlightVertexCount,
                        _highlightIndices, 0, _highlightIndexCount / 3);
                }
                else
                {
                    _highlightVertexCount = 0;
                }
            }

        }
        #endregion
    }
}
