/*
 * Runs the snake's magnet power: a pool of electric arcs starts at the snake head and pulls in
 * nearby fruit. Each Update runs only while the fade value is above zero. It measures each fruit's
 * distance from the head. A fruit within magnet range raises an eating event on the grid. A fruit
 * between magnet and tracking range is bound to a free arc. A fruit farther out is released. Free
 * arcs wander between random angles on the edge of a circle whose radius grows with the fade
 * value. Reset must fill the pool before any arcs exist; SetActive starts the fade in or out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;

namespace Renlevan
{
    public class FruitMagnet
    {
        #region Structures

        /// <summary>
        /// One arc slot. A null _fruitObject marks the slot as free, and its arc then points at the
        /// wandering angle held by _inactiveAnglePhaser.
        /// </summary>
        class ElectricConnection
        {
            public FruitObject _fruitObject;
            public ElectricEffect _electricEffect;
            public Phaser _inactiveAnglePhaser;
        }

        #endregion

        #region Declarations

        /// <summary>
        /// Length of the fade that SetActive starts, in the same units as the phaser durations
        /// elsewhere (milliseconds).
        /// </summary>
        const int fadeInTime = 1000;
        /// <summary>
        /// Fade value from 0 to 1. It gates Update and both draw methods. It scales the edge radius
        /// and the plasma ball's size and colour. Its EndFloat is the on/off target that IsActive
        /// reports.
        /// </summary>
        private Phaser _activePhaser;

        private GraphicsDevice _graphicsDevice;
        private SpriteBatch _spriteBatch;

        private Texture2D _spriteSheet = null;
        private Dictionary<string, Rectangle> _spriteMap = null;
        private Texture2D _commonSpriteSheet = null;
        private Dictionary<string, Rectangle> _commonSpriteMap = null;
        private ContentManager _content;

        Color _plasmaBallColor = Color.White;

        Color _effectColor = Color.White;
        BlendState _drawBlendState = BlendState.Additive;
        bool _allowEffectColorRandom = true;
        bool _drawSprites = true;
        bool _drawEndPoints = true;

        /// <summary>
        /// Pool of _maxConnections slots, rebuilt by Reset. Slots are reused, never removed,
        /// between resets.
        /// </summary>
        private List<ElectricConnection> _connectionList;
        private List<ElectricConnection> _fakeList;
        private int _maxConnections;

        private MatoGrid _grid;
        private Snake _snake;
        private Fruits _fruits;
        /// <summary>
        /// Head position cached at construction and refreshed only by Update while the fade is
        /// above zero. Edge points and the plasma ball both read it.
        /// </summary>
        private Vector2 _snakeHeadPosition;

        /// <summary>
        /// Outer radius: a fruit beyond it is released. A fruit between _magnetRange and this value
        /// is bound to an arc.
        /// </summary>
        private float _trackingRange = 0;
        private float _magnetRange;
        /// <summary>
        /// Vector (0, magnetRange). It is rotated to find points on the magnet's edge, so it must
        /// change whenever the range changes.
        /// </summary>
        private Vector2 _unitVector;

        Random _random;

        Rectangle _plasmaBallRect;
        Vector2 _plasmaBallOrigin;
        float _plasmaBallScale;
        bool _drawLines;
        int _endPointOffset;

        #endregion
        
        public FruitMagnet(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, ContentManager content, Color plasmaBallColor,
                           Color effectColor, BlendState drawBlendState, bool allowEffectColorRandom,
                           Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap, 
                           Texture2D commonSpriteSheet, Dictionary<string, Rectangle> commonSpriteMap,
                           MatoGrid grid, Snake snake, Fruits fruits, float trackingRange, float magnetRange, 
                           int maxConnections, bool drawLines, bool drawSprites, bool drawEndPoints)
        {
            _graphicsDevice = graphicsDevice;
            _spriteBatch = spriteBatch;
            _plasmaBallColor = plasmaBallColor;
            _effectColor = effectColor;
            _drawBlendState = drawBlendState;
            _allowEffectColorRandom = allowEffectColorRandom;
            _spriteSheet = spriteSheet;
            _spriteMap = spriteMap;
            _commonSpriteSheet = commonSpriteSheet;
            _commonSpriteMap = commonSpriteMap;
            _content = content;
            _maxConnections = maxConnections;
            _connectionList = new List<ElectricConnection>();
            _fakeList = new List<ElectricConnection>();
            _grid = grid;
            _snake = snake;
            // Taken here so that edge points computed by Reset, before the first Update, have a
            // sensible centre.
            _snakeHeadPosition = _snake.GetPercentageHeadDrawPosition();
            _fruits = fruits;
            _trackingRange = trackingRange;
            _magnetRange = magnetRange;
            _unitVector = new Vector2(0, 1) * magnetRange;
            _random = new Random();

            _activePhaser = new Phaser();
            // Zero duration from 0 to 0, so the magnet starts hidden until SetActive(true).
            _activePhaser.StartFloatPhaser(0, 0, 0, Phaser.PhaseFunction.Linear);

            _plasmaBallRect = _commonSpriteMap["plasma_ball"];
            _plasmaBallOrigin = new Vector2(_plasmaBallRect.Width * 0.5f, _plasmaBallRect.Height * 0.5f);
            // Sized so that the ball's half-width equals the magnet radius. Example: range 94 with
            // a 64-pixel-wide sprite gives 94 / 32 ≈ 2.94.
            _plasmaBallScale = _magnetRange / (_plasmaBallRect.Width * 0.5f);
            _drawLines = drawLines;
            _drawSprites = drawSprites;
            _drawEndPoints = drawEndPoints;
            _endPointOffset = GetEndPointOffset(magnetRange);
        }

        /// <summary>
        /// Drops every fruit binding and builds fresh slots. Each slot gets its own arc effect,
        /// which loads its own content.
        /// </summary>
        public void Reset()
        {
            List<FruitObject> fruits = _fruits.FruitList;

            _connectionList.Clear();
            Vector2 headPosition = _snake.GetPercentageHeadDrawPosition();

            for (int i = 0; i < _maxConnections; i++)
            {
                // Initialize electric connection
                ElectricConnection electricConnection = new ElectricConnection();

                // Init phaser
                Phaser ccPhaser = new Phaser();
                // Zero-duration move toward a random angle. Update will start a real 3–5 s wander
                // as soon as it sees the phaser at its end value.
                ccPhaser.StartFloatPhaser(0, 0, GetRandomAngle(), Phaser.PhaseFunction.SmoothStep);
                electricConnection._inactiveAnglePhaser = ccPhaser;

                // Init electric effect
                ElectricEffect electricEffect = new ElectricEffect(_graphicsDevice, _spriteBatch,
                                                    _effectColor, _allowEffectColorRandom,
                                                    _spriteSheet, _spriteMap, _drawLines, 
                                                    _drawSprites, _drawEndPoints);
                electricEffect.LoadContent(_content);
                electricEffect.AddFlow(5000, 10, 15, 60, .4f);
                // Edge points scale with the fade value. If Reset runs while the magnet is faded
                // out, the end point sits on the head until Update moves it.
                electricEffect.SetStartEndPoints(headPosition, GetMagnetEdgeVector(ccPhaser.CurrentFloat));
                electricConnection._electricEffect = electricEffect;

                // Add the connection to the collection
                _connectionList.Add(electricConnection);
            }
        }

        /// <summary>
        /// Starts from the current fade value rather than 0 or 1. Reversing mid-fade therefore
        /// continues smoothly instead of jumping.
        /// </summary>
        public void SetActive(bool active)
        {
            float targetValue = (active ? 1 : 0);
            _activePhaser.StartFloatPhaser(0, fadeInTime, _activePhaser.CurrentFloat, targetValue,
                                            Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single,
                                            new EventHandler<EventArgs>(MagnetFadeInOutCompleted));
        }

        /// <summary>
        /// Runs when a fade finishes. Only a fade that ends at 0 tells the grid the magnet stopped;
        /// finishing a fade-in sends nothing.
        /// </summary>
        private void MagnetFadeInOutCompleted(object sender, EventArgs e)
        {
            if (_activePhaser.EndFloat == 0)
            {
                _grid.SendGridEvent(this, GridEventType.MagnetStopped, null);
            }
        }

        /// <summary>
        /// Reports the target, not the current value. It is true right after SetActive(true) even
        /// though nothing is visible yet.
        /// </summary>
        public bool IsActive()
        {
            return _activePhaser.EndFloat == 1;
        }

        private float GetRandomAngle()
        {
            // Next's upper bound is exclusive, so the result is 0 to 6.282 radians in steps of
            // 0.001.
            float value = 0.001f * _random.Next(0, 6283);
            return value;
        }

        /// <summary>
        /// Rotates (0, magnetRange × fade) about Z by the angle and adds it to the head. Example:
        /// range 94, fade 0.5, angle 0 gives head + (0, 47).
        /// </summary>
        private Vector2 GetMagnetEdgeVector(float angle)
        {
            Matrix m = Matrix.CreateRotationZ(angle);
            Vector2 unitVector = Vector2.Transform(_unitVector * _activePhaser.CurrentFloat, m);
            Vector2 v2 = _snakeHeadPosition + unitVector;
            return v2;
        }

        /// <summary>
        /// Exact float comparison: range 88 gives -5, range 94 gives -3, and any other range gives
        /// -2. Draw passes this value to every arc.
        /// </summary>
        private int GetEndPointOffset(float magnetRange)
        {
            int endPointOffset = 0;
            if (magnetRange == 88)
            {
                endPointOffset = -5;
            }
            else if (magnetRange == 94)
            {
                endPointOffset = -3;
            }
            else
            {
                endPointOffset = -2;
            }
            return endPointOffset;
        }

        /// <summary>
        /// One pass finds the slot already bound to this fruit or the first free slot. An
        /// already-bound fruit is left alone. When no slot is free, the fruit simply goes untracked
        /// and is retried on the next Update.
        /// </summary>
        private void SetFruitConnection(FruitObject fruitObject)
        {
            // Check if there is a group for this fruit
            ElectricConnection fruitConnection = null;
            int emptySlot = -1;
            for (int i = 0; i < _connectionList.Count; i++)
            {
                if (_connectionList[i]._fruitObject == fruitObject)
                {
                    fruitConnection = _connectionList[i];
                    break;
                }
                if (emptySlot == -1 && _connectionList[i]._fruitObject == null)
                {
                    emptySlot = i;
                }
            }
            
            // No group was found let's assign one
            if (fruitConnection == null && emptySlot != -1)
            {
                fruitConnection = _connectionList[emptySlot];
                fruitConnection._fruitObject = fruitObject;
                // The end point is set once, at binding; from then on Update moves only the start
                // point.
                fruitConnection._electricEffect.SetEndPoint(fruitObject.AttachedMatoObject.DrawPosition);
                // Raised only on a new binding, not on every frame the fruit stays in the band.
                _grid.SendGridEvent(this, GridEventType.MagnetConnectingFruit, null);
            }
        }

        /// <summary>
        /// Called every frame for every fruit outside tracking range. The event fires only when a
        /// slot was actually bound to the fruit. The freed arc returns to wandering on the next
        /// Update.
        /// </summary>
        public void RemoveFruitConnection(FruitObject fruitObject)
        {
            ElectricConnection connection = null;

            // Look for this fruit and disconnect it
            for (int i = 0; i < _connectionList.Count; i++)
            {
                if (_connectionList[i]._fruitObject == fruitObject)
                {
                    connection = _connectionList[i];
                    connection._fruitObject = null;
                    _grid.SendGridEvent(this, GridEventType.MagnetDisconnectingFruit, null);
                    break;
                }
            }
        }

        /// <summary>
        /// Frees every slot without raising any disconnect events, unlike RemoveFruitConnection.
        /// </summary>
        public void RemoveAllFruitConnections()
        {
            for (int i = 0; i < _connectionList.Count; i++)
            {
                _connectionList[i]._fruitObject = null;
            }
        }

        /// <summary>
        /// Recomputes every value derived from the range. The tracking range is left as it is, so
        /// the band between the two ranges exists only while tracking stays larger.
        /// </summary>
        public void SetMagnetRange(float magnetRange)
        {
            _magnetRange = magnetRange;
            _plasmaBallScale = _magnetRange / (_plasmaBallRect.Width * 0.5f);
            _unitVector = new Vector2(0, 1) * magnetRange;
            _endPointOffset = GetEndPointOffset(magnetRange);
        }

        public void SetTrackingRange(float trackingRange)
        {
            _trackingRange = trackingRange;
        }

        public void Update(GameTime gameTime)
        {
            // Advanced first so that fade completion callbacks and the gate below see this frame's
            // value.
            _activePhaser.Update(gameTime);

            // At zero fade nothing runs: fruit is neither eaten nor tracked, and arcs freeze where
            // they were.
            if (_activePhaser.CurrentFloat > 0)
            {
                _snakeHeadPosition = _snake.GetPercentageHeadDrawPosition();

                List<FruitObject> fruits = _fruits.FruitList;

                #region Check which fruits are in range

                for (int i = 0; i < fruits.Count; i++)
                {
                    FruitObject fruit = fruits[i];
                    MatoObject fruitObject = fruit.AttachedMatoObject;
                    float distanceHead2Fruit = Vector2.Distance(_snakeHeadPosition, fruitObject.DrawPosition);

                    // Eat fruits inside magnet range
                    if (distanceHead2Fruit <= _magnetRange)
                    {
                        _grid.SendGridEvent(this, GridEventType.MagnetEatingFruit, fruitObject);
                    }

                    // Track fruits that are in between the two ranges
                    else if (distanceHead2Fruit <= _trackingRange)
                    {
                        SetFruitConnection(fruit);
                    }

                    // Fruit is outside of the tracking area
                    else
                    {
                        RemoveFruitConnection(fruit);
                    }
                }

                #endregion

                for (int i = 0; i < _connectionList.Count; i++)
                {
                    Phaser ccPhaser = _connectionList[i]._inactiveAnglePhaser;
                    // When a wander finishes, the next one starts from the current angle toward a
                    // new absolute random angle over 3–5 s. Moves can sweep the long way round,
                    // for example from 6.0 back to 0.2.
                    if (ccPhaser.CurrentFloat == ccPhaser.EndFloat)
                    {
                        int milliseconds = _random.Next(3000, 5000);
                        ccPhaser.StartFloatPhaser(milliseconds, ccPhaser.CurrentFloat, GetRandomAngle(), Phaser.PhaseFunction.SmoothStep);
                    }
                    _connectionList[i]._inactiveAnglePhaser.Update(gameTime);

                    // Inactive
                    if (_connectionList[i]._fruitObject == null)
                    {
                        _connectionList[i]._electricEffect.SetStartEndPoints(_snakeHeadPosition, 
                                                                             GetMagnetEdgeVector(_connectionList[i]._inactiveAnglePhaser.CurrentFloat));
                    }
                    // Active
                    else
                    {
                        _connectionList[i]._electricEffect.SetStartPoint(_snakeHeadPosition);
                    }

                    _connectionList[i]._electricEffect.Update(gameTime);
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (_activePhaser.CurrentFloat > 0)
            {
                for (int i = 0; i < _connectionList.Count; i++)
                {
                    // Hide the ends
                    float fi = _connectionList[i]._fruitObject == null ? _magnetRange / 80.0f : 0;

                    _connectionList[i]._electricEffect.Draw(gameTime, fi, _endPointOffset, _activePhaser.CurrentFloat, _drawBlendState);
                }
            }
        }

        /// <summary>
        /// Draws into the caller's batch, so that batch must already be between Begin and End.
        /// Colour and scale both follow the fade, so the ball grows and brightens together.
        /// </summary>
        public void DrawPlasmaBall(SpriteBatch spritebatch)
        {
            if (_activePhaser.CurrentFloat > 0)
            {
                spritebatch.Draw(
                      _commonSpriteSheet,
                      _snakeHeadPosition,
                      _plasmaBallRect,
                      _plasmaBallColor * _activePhaser.CurrentFloat,
                      0,
                      _plasmaBallOrigin,
                      _plasmaBallScale * _activePhaser.CurrentFloat,
                      SpriteEffects.None,
                      0.1f);
            }
        }
    }
}
