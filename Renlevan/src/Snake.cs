using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using PlatformSupport;
using GameStateManagement;

namespace Renlevan
{
    public class Snake
    {
        private MatoGrid _grid;

        // General snake state data
        private int _length;                    // The actual length of the snake
        private int _initialLength;             // The initial length of the snake
        private int _targetLength;              // The expected length of the snake
        private int _headUpdateElapsed;         // Timer value to check if it's time to move the snake's head position
        private int _tailUpdateElapsed;         // Timer value to check if it's time to move the snake's tail position
        private int _crashingElapsed;           // Timer value to check if the snake has crashed
        private int _updateInterval;            // Current update interval for the snake's head/tail positioning
        private int _updateIntervalElapsed;     // Counter for determining when to decrease the time interval between updating the snake's head/tail positioning
        private float _updateIntervalFloat;     // Float version of the current update interval for smoother transition when decreasing / increasing the speed of the snake
        private int _initialInterval;           // The initial update interval for the snake's head/tail positioning
        private Phaser _headSpeedPhaser;        // Phaser for ramping up/down the update interval of the snake's head
        private int _rewindSteps;               // Keeps track of the amount of rewind steps the snake has done

        private int _minInterval = 90;
        private int _maxInterval = 330;

        private int _minRewindLength = 3;
        private int _maxRewindSteps = 20;

        private float _speedDamper = 1f;
        private static float _rewindSpeed = -2.5f;

        // Information regarding the state of our snake's head/tail positioning
        private float _headUpdatePercentage;    // Percentage of how close the snake's head is to its next grid position
        private float _tailUpdatePercentage;    // Percentage of how close the snake's tail is to its next grid position

        // Buffer for the direction that the snake will travel in
        private int _directionBufferSize = 3;
        private Point _initialPoint;
        private MatoObject _headObject;         // Grid object reference to the square where the snake's head is
        private MatoObject _tailObject;         // Grid object reference to the square where the snake's tail is
        private Direction _initialDirection;    // The initial direction that the snake will initially be facing
        private Queue<Direction> _direction;    // Current direction that the snake will move in

        // State engine for our possible snake states
        public enum State
        {
            [System.Xml.Serialization.XmlEnum("Alive")]
            Alive = 1,
            [System.Xml.Serialization.XmlEnum("Crashing")]
            Crashing = 2,
            [System.Xml.Serialization.XmlEnum("Crashed")]
            Crashed = 3,
            [System.Xml.Serialization.XmlEnum("Rewinding")]
            Rewinding = 4,
        }
        private State _state;
        private IGameState _gameState;

        private Vector2 _snakeHeadOrigin;

        // Impact shield data
        private Vector2 _impactShieldPosition = Vector2.Zero;
        private bool _impactShield = false;
        private float _crashingDelayPercent = 0.5f;
        private Phaser _impactShieldPhaser;
        private float _impactShieldRotation;
        private Rectangle _impactShieldRect;
        private Vector2 _impactShieldOrigin;


        // Looking up whether or not we're allowed to move into a square where there's a specific object type.
        public bool[] _canEnterObject = new bool[4];

        // Looking up the position of the snake's body parts in a texture atlas
        private Rectangle[] _snakeBodyRectAhead = new Rectangle[33];
        private Rectangle[] _snakeBodyRectLeft = new Rectangle[33];
        private Rectangle[] _snakeBodyRectRight = new Rectangle[33];

        private int _paradiseEntryCount = 0;

        // Texture data
        private Texture2D _spriteSheet;
        private Rectangle _snakeCosmeticsHeadRect = Rectangle.Empty;

        private Dictionary<string, Rectangle> _spriteMap;
        private Texture2D _commonSpriteSheet;
        private Texture2D _snakeCosmeticsHeadSpriteSheet;
        private Dictionary<string, Rectangle> _commonSpriteMap;

        private Camera2D _camera;
        private int _percentageStep;
        private int _percentageOffset;

        private IStashManager _stashManager;

        public int ParadiseEntryCount
        {
            get { return _paradiseEntryCount; }
        }

        public int PercentageStep
        {
            get { return _percentageStep; }
            set { _percentageStep = value; }
        }

        public int PercentageOffset
        {
            get { return _percentageOffset; }
            set { _percentageOffset = value; }
        }

        public int IntervalSpeed
        {
            get { return _updateInterval; }
        }

        public int Length
        {
            get { return _length; }
        }

        public int TargetLength
        {
            get { return _targetLength; }
            set { _targetLength = value; }
        }

        public int MinRewindLength
        {
            get { return _minRewindLength; }
        }

        public Snake(
            MatoGrid grid, 
            int initialLength, 
            int initialInterval,
            Point initialPoint, 
            Direction initialDirection, 
            Texture2D spriteSheet, 
            Dictionary<string, Rectangle> spriteMap,
            Texture2D commonSpriteSheet,
            Dictionary<string, Rectangle> commonSpriteMap
            )
        {
            _gameState = (IGameState)GlobalData.RenlevanGame.Services.GetService(typeof(IGameState));
            _stashManager = (IStashManager)GlobalData.RenlevanGame.Services.GetService(typeof(IStashManager));
            _camera = (Camera2D)GlobalData.Camera;

            _grid = grid;
            _initialLength = initialLength;
            _initialInterval = initialInterval;
            _initialPoint = initialPoint;
            _initialDirection = initialDirection;
            _spriteSheet = spriteSheet;
            _spriteMap = spriteMap;
            _commonSpriteSheet = commonSpriteSheet;
            _commonSpriteMap = commonSpriteMap;

            // Get a reference to the grid objects that represent where our snake head/tail are
            _headObject = _grid.GetObject(_initialPoint.X, _initialPoint.Y);
            _tailObject = _grid.GetObject(_initialPoint.X, _initialPoint.Y);

            _percentageStep = 125;
            _percentageOffset = 0;

            _headSpeedPhaser = new Phaser();
            // At the start the head speed multiplier ramps linearly from 0 to 1 over 4 seconds.
            _headSpeedPhaser.StartFloatPhaser(4000, 0, 1, Phaser.PhaseFunction.Linear );

            _targetLength = initialLength;

            // Set the initial direction bufer with our initial direction
            _direction = new Queue<Direction>(_directionBufferSize);
            _direction.Enqueue(_initialDirection);

            _impactShieldRect = _commonSpriteMap["impact"];
            _impactShieldOrigin = new Vector2(
                (float)_impactShieldRect.Width * 0.5f,
                (float)_impactShieldRect.Height * 0.5f + 30
            );

            _impactShieldPhaser = new Phaser();
            // With a zero-length phase the shield phaser stays at 0, so the shield is not drawn
            // until a crash starts it.
            _impactShieldPhaser.StartFloatPhaser(0, 0, 0, Phaser.PhaseFunction.Linear);

            InitLookupTables(_spriteMap);
        }

        /// <summary>
        /// Initializes the various direction lookup tables with proper values for where to place the head/tail positioning in relation to the snake's body parts
        /// </summary>
        private void InitLookupTables(Dictionary<string, Rectangle> spriteMap)
        {
            // Init the can enter lookup array
            _canEnterObject[(int)MatoObjectType.Empty] = true;
            _canEnterObject[(int)MatoObjectType.Fruit] = true;
            _canEnterObject[(int)MatoObjectType.Snake] = false;
            _canEnterObject[(int)MatoObjectType.Wall] = false;

            // Indices 0 to 28 share one straight body frame for all three headings; only the last
            // four steps (29 to 32) show a bend, which is where a turn is drawn.
            _snakeBodyRectAhead[0] = _snakeBodyRectLeft[0] = _snakeBodyRectRight[0] = spriteMap["snake_body_00000"];
            _snakeBodyRectAhead[1] = _snakeBodyRectLeft[1] = _snakeBodyRectRight[1] = spriteMap["snake_body_03125"];
            _snakeBodyRectAhead[2] = _snakeBodyRectLeft[2] = _snakeBodyRectRight[2] = spriteMap["snake_body_06250"];
            _snakeBodyRectAhead[3] = _snakeBodyRectLeft[3] = _snakeBodyRectRight[3] = spriteMap["snake_body_09375"];
            _snakeBodyRectAhead[4] = _snakeBodyRectLeft[4] = _snakeBodyRectRight[4] = spriteMap["snake_body_12500"];
            _snakeBodyRectAhead[5] = _snakeBodyRectLeft[5] = _snakeBodyRectRight[5] = spriteMap["snake_body_15625"];
            _snakeBodyRectAhead[6] = _snakeBodyRectLeft[6] = _snakeBodyRectRight[6] = spriteMap["snake_body_18750"];
            _snakeBodyRectAhead[7] = _snakeBodyRectLeft[7] = _snakeBodyRectRight[7] = spriteMap["snake_body_21875"];
            _snakeBodyRectAhead[8] = _snakeBodyRectLeft[8] = _snakeBodyRectRight[8] = spriteMap["snake_body_25000"];
            _snakeBodyRectAhead[9] = _snakeBodyRectLeft[9] = _snakeBodyRectRight[9] = spriteMap["snake_body_28125"];
            _snakeBodyRectAhead[10] = _snakeBodyRectLeft[10] = _snakeBodyRectRight[10] = spriteMap["snake_body_31250"];
            _snakeBodyRectAhead[11] = _snakeBodyRectLeft[11] = _snakeBodyRectRight[11] = spriteMap["snake_body_34375"];
            _snakeBodyRectAhead[12] = _snakeBodyRectLeft[12] = _snakeBodyRectRight[12] = spriteMap["snake_body_37500"];
            _snakeBodyRectAhead[13] = _snakeBodyRectLeft[13] = _snakeBodyRectRight[13] = spriteMap["snake_body_40625"];
            _snakeBodyRectAhead[14] = _snakeBodyRectLeft[14] = _snakeBodyRectRight[14] = spriteMap["snake_body_43750"];
            _snakeBodyRectAhead[15] = _snakeBodyRectLeft[15] = _snakeBodyRectRight[15] = spriteMap["snake_body_46875"];
            _snakeBodyRectAhead[16] = _snakeBodyRectLeft[16] = _snakeBodyRectRight[16] = spriteMap["snake_body_50000"];
            _snakeBodyRectAhead[17] = _snakeBodyRectLeft[17] = _snakeBodyRectRight[17] = spriteMap["snake_body_53125"];
            _snakeBodyRectAhead[18] = _snakeBodyRectLeft[18] = _snakeBodyRectRight[18] = spriteMap["snake_body_56250"];
            _snakeBodyRectAhead[19] = _snakeBodyRectLeft[19] = _snakeBodyRectRight[19] = spriteMap["snake_body_59375"];
            _snakeBodyRectAhead[20] = _snakeBodyRectLeft[20] = _snakeBodyRectRight[20] = spriteMap["snake_body_62500"];
            _snakeBodyRectAhead[21] = _snakeBodyRectLeft[21] = _snakeBodyRectRight[21] = spriteMap["snake_body_65625"];
            _snakeBodyRectAhead[22] = _snakeBodyRectLeft[22] = _snakeBodyRectRight[22] = spriteMap["snake_body_68750"];
            _snakeBodyRectAhead[23] = _snakeBodyRectLeft[23] = _snakeBodyRectRight[23] = spriteMap["snake_body_71875"];
            _snakeBodyRectAhead[24] = _snakeBodyRectLeft[24] = _snakeBodyRectRight[24] = spriteMap["snake_body_75000"];
            _snakeBodyRectAhead[25] = _snakeBodyRectLeft[25] = _snakeBodyRectRight[25] = spriteMap["snake_body_78125"];
            _snakeBodyRectAhead[26] = _snakeBodyRectLeft[26] = _snakeBodyRectRight[26] = spriteMap["snake_body_81250"];
            _snakeBodyRectAhead[27] = _snakeBodyRectLeft[27] = _snakeBodyRectRight[27] = spriteMap["snake_body_84375"];
            _snakeBodyRectAhead[28] = _snakeBodyRectLeft[28] = _snakeBodyRectRight[28] = spriteMap["snake_body_87500"];

            _snakeBodyRectAhead[29] = spriteMap["snake_ahead_90625"];
            _snakeBodyRectLeft[29] = spriteMap["snake_left_90625"];
            _snakeBodyRectRight[29] = spriteMap["snake_right_90625"];

            _snakeBodyRectAhead[30] = spriteMap["snake_ahead_93750"];
            _snakeBodyRectLeft[30] = spriteMap["snake_left_93750"];
            _snakeBodyRectRight[30] = spriteMap["snake_right_93750"];

            _snakeBodyRectAhead[31] = spriteMap["snake_ahead_96875"];
            _snakeBodyRectLeft[31] = spriteMap["snake_left_96875"];
            _snakeBodyRectRight[31] = spriteMap["snake_right_96875"];

            _snakeBodyRectAhead[32] = spriteMap["snake_ahead_100000"];
            _snakeBodyRectLeft[32] = spriteMap["snake_left_100000"];
            _snakeBodyRectRight[32] = spriteMap["snake_right_100000"];
        }

        public void WriteSerializedData()
        {
            SerializeData snakeData = _gameState.GetGameStateData();

            // List of the various grid points that the snake currently occupies
            List<Point> gridPositions = new List<Point>();

            // Get the object on the grid that represents the snake's tail
            MatoObject next = _tailObject;
            Point newNextPoint = Point.Zero;

            // Iterate through the grid and find the snake's tail and follow it all the way to the snake's head.
            // The reason why we're not simply starting the iteration at the snake's head and going in reverse is that
            // we cannot assume that it's clear sailing from tail to head - the snake most probably has corners. So, we need
            // to figure out the direction that the snake are traveling in on the way down from the tail to the head.
            do
            {
                Point current = next.GridPosition;
                gridPositions.Add(current);

                // The snake's out direction will let us know which square the snake is about to go into.
                // We convert said direction into actual point coordinates for the snake's next body segment
                newNextPoint = DirLookup.DirToPoint[(int)next.DirectionOut];
                
                // Move our reference on the grid in the snake's next direction so that we will check the correct grid coordinates
                next = _grid.GetObject(current.X + newNextPoint.X, current.Y + newNextPoint.Y);

                // We're done if newNextPoint == Point.Zero - that means that the snake is out of directions which only is true in cases
                // where the snake's head is next.
            } while (!newNextPoint.Equals(Point.Zero));

            // Save all the grid positions that we've collected
            snakeData.SnakeGridPositions = gridPositions;

            // Save the current head/tail percentages
            snakeData.SnakeHeadPercentage = _headUpdatePercentage;
            snakeData.SnakeTailPercentage = _tailUpdatePercentage;

            // Save off the target length - the size the snake is supposed to grow to - into the state info data container
            snakeData.SnakeTargetLength = (int)_targetLength;
            snakeData.SnakeState = (int)_state;
            // Only the current direction is saved; any turns still in the buffer are dropped.
            snakeData.SnakeDirection = (int)_direction.First();
            snakeData.SnakeUpdateIntervalFloat = _updateIntervalFloat;
        }

        public void ReadSerializedData()
        {
            try
            {
                SerializeData snakeData = _gameState.GetGameStateData();
                List<Point> gridPositions = snakeData.SnakeGridPositions;

                if (gridPositions != null && gridPositions.Count > 0)
                {
                    // Directions that we need for initializing the body parts
                    Direction dirIn = Direction.None;
                    Direction dirOut = Direction.None;

                    // Loop through all the grid positions we've got - which will correspond to snake segments (tail, ..., ..., head)
                    // and create the proper grid objects for them
                    for (var i = 0; i < gridPositions.Count; ++i)
                    {
                        MatoObject gridObject = _grid.GetObject(gridPositions[i].X, gridPositions[i].Y);
                        _grid.ReserveObject(gridObject);
                        gridObject.ObjectType = MatoObjectType.Snake;
                        gridObject.DirectionIn = dirIn;

                        if (i == 0)
                        {
                            // Tail
                            _tailObject = gridObject;
                            _tailUpdatePercentage = snakeData.SnakeTailPercentage;

                            // Reading gridPositions[i + 1] at the tail needs two saved points or
                            // more; a list of one throws, and the catch below starts a new snake
                            // instead.
                            var xDiff = gridPositions[i + 1].X - gridPositions[i].X;
                            var yDiff = gridPositions[i + 1].Y - gridPositions[i].Y;
                            var currentPercentage = _tailUpdatePercentage;
                            
                            // Tail always goes out in one direction. Let's see what that is
                            dirOut = (Direction)DirLookup.PointToDir[new Point(xDiff, yDiff)];
                            gridObject.DirectionOut = dirOut;
                            // The tail frame uses the inverse of the saved percentage, matching
                            // how the Update loop draws the tail as it leaves its square.
                            gridObject.SourceRectangle = GetSnakeRectangle(dirOut, dirIn, 1.0f - currentPercentage);
                            gridObject.TextureRotation = DirLookup.DirToRotation[(int)dirOut | ((int)dirIn << 4)];
                            // Each segment's incoming side is the reverse of the previous
                            // segment's way out.
                            dirIn = (Direction)DirLookup.DirToInverse[(int)dirOut];
                        }
                        else if (i == gridPositions.Count - 1)
                        {
                            // Head
                            _headObject = gridObject;
                            _headUpdatePercentage = snakeData.SnakeHeadPercentage;

                            var xDiff = 0;
                            var yDiff = 0;
                            var currentPercentage = _headUpdatePercentage;

                            // Head will never go out in a direction - it'll just stay, so we'll do the inverse here
                            dirOut = (Direction)DirLookup.PointToDir[new Point(xDiff, yDiff)];
                            gridObject.DirectionOut = Direction.None;
                            gridObject.SourceRectangle = GetSnakeRectangle(dirIn, dirOut, currentPercentage);
                            // The head is turned to face away from its incoming side, with no way
                            // out yet.
                            gridObject.TextureRotation = DirLookup.DirToRotation[(int)dirIn];
                            dirIn = (Direction)DirLookup.DirToInverse[(int)dirOut];
                        }
                        else
                        {
                            var xDiff = gridPositions[i + 1].X - gridPositions[i].X;
                            var yDiff = gridPositions[i + 1].Y - gridPositions[i].Y;
                            var currentPercentage = 1.0f;

                            // Body segments go out towards the next segment
                            dirOut = (Direction)DirLookup.PointToDir[new Point(xDiff, yDiff)];
                            gridObject.DirectionOut = dirOut;
                            gridObject.SourceRectangle = GetSnakeRectangle(dirOut, dirIn, currentPercentage);
                            gridObject.TextureRotation = DirLookup.DirToRotation[(int)dirOut | ((int)dirIn << 4)];
                            dirIn = (Direction)DirLookup.DirToInverse[(int)dirOut];
                        }
                    }

                    _length = gridPositions.Count;
                    // The saved list is cleared once restored, so a later read without a new save
                    // starts a new snake.
                    snakeData.SnakeGridPositions.Clear();

                    _direction.Clear();
                    _direction.Enqueue((Direction)snakeData.SnakeDirection);

                    _targetLength = snakeData.SnakeTargetLength;
                    _state = (State)snakeData.SnakeState;

                    // After a restore the speed ramps up from zero over 2 seconds instead of
                    // resuming at full speed.
                    _headSpeedPhaser.StartFloatPhaser(2000, 0, 1, Phaser.PhaseFunction.Linear);

                    _updateIntervalFloat = snakeData.SnakeUpdateIntervalFloat;
                    _updateInterval = (int)_updateIntervalFloat;
                }
                else
                {
                    InitializeSnake();
                }
            }
            catch (Exception)
            {
                InitializeSnake();
            }
        }

        public void InitializeSnake()
        {
            SetSnakeHeadCosmetics();
            _crashingDelayPercent = GetCrashHelmetPercentage();
            // The shield is shown only for helmet levels above the base level, since level 0 gives
            // exactly 0.1.
            _impactShield = _crashingDelayPercent > 0.1f;
            
            // Get the game session's updated settings
            _headUpdateElapsed = 0;
            _headUpdatePercentage = 0;
            _tailUpdatePercentage = 0;
            _updateIntervalFloat = _initialInterval;
            _minInterval = 90;
            _maxInterval = 330;
            _targetLength = _initialLength;
            _paradiseEntryCount = 0;

            // Reset direction queue, inserting our initial direction into the queue
            _direction.Clear();
            _direction.Enqueue(_initialDirection);

            // Reset our snake length
            _length = 0;

            // Set head and tail location to the snake's initial location
            _headObject = _grid.GetObject(_initialPoint.X, _initialPoint.Y);
            _tailObject = _grid.GetObject(_initialPoint.X, _initialPoint.Y);

            // Set our initial state to alive
            _state = State.Alive;

            // Reserve the head/tail squares and reset some essential grid properties for them
            _grid.ReserveObject(_headObject);
            // The starting square's incoming side is the reverse of the initial direction, so the
            // first move reads as straight ahead.
            _headObject.DirectionIn = (Direction)(DirLookup.DirToInverse[(int)_direction.First()]);
            _headObject.ObjectType = MatoObjectType.Snake;
        }

        public void SnakeInParadise()
        {
            _paradiseEntryCount++;

            // Each entry into paradise raises the base speed and tightens the interval range; from
            // the sixth entry on, the last settings apply.
            switch (_paradiseEntryCount)
            {
                case 1:
                    _updateIntervalFloat = 200;
                    break;

                case 2:
                    _updateIntervalFloat = 150;
                    break;

                case 3:
                    _updateIntervalFloat = 100;
                    _maxInterval = 200;
                    break;

                case 4:
                    _minInterval = 80;
                    _updateIntervalFloat = 80;
                    _maxInterval = 180;
                    break;
                
                case 5:
                    _minInterval = 40;
                    _updateIntervalFloat = 60;
                    _maxInterval = 150;
                    break;

                default:
                    _minInterval = 10;
                    _updateIntervalFloat = 40;
                    _maxInterval = 130;
                    break;
            }

            // Get the game session's updated settings
            _headUpdateElapsed = 0;
            _headUpdatePercentage = 0;
            _tailUpdatePercentage = 0;
            // This resets the snake like InitializeSnake, but keeps the helmet settings and the
            // new speed, and does not reset the interval to its initial value.
            _targetLength = _initialLength;

            // Reset direction queue, inserting our initial direction into the queue
            _direction.Clear();
            _direction.Enqueue(_initialDirection);

            // Reset our snake length
            _length = 0;

            // Set head and tail location to the snake's initial location
            _headObject = _grid.GetObject(_initialPoint.X, _initialPoint.Y);
            _tailObject = _grid.GetObject(_initialPoint.X, _initialPoint.Y);

            // Set our initial state to alive
            _state = State.Alive;

            // Reserve the head/tail squares and reset some essential grid properties for them
            _grid.ReserveObject(_headObject);
            _headObject.DirectionIn = (Direction)(DirLookup.DirToInverse[(int)_direction.First()]);
            _headObject.ObjectType = MatoObjectType.Snake;
        }

        public void StartRewind()
        {
            if (_state == State.Crashed)
            {
                // Reset the update interval elapsed value so that we don't get a head/tail quirk where
                // they have messed up each others position due to a different direction
                _headUpdateElapsed = _updateInterval;

                // The percentage is set high so the head starts drawn near the far edge of its
                // square, the point from which the rewind plays backwards.
                _headUpdatePercentage = 99;

                _state = State.Rewinding;
                _grid.SendGridEvent(this, GridEventType.SnakeRewindStart, _headObject);

                _headSpeedPhaser.StartFloatPhaser(2000, 0, _rewindSpeed, Phaser.PhaseFunction.Linear);

                // We want to reverse the direction that the snake goes in
                _direction.Clear();
                // The head now moves back the way it came, which is the inverse of its incoming
                // side.
                _direction.Enqueue((Direction)DirLookup.DirToInverse[(int)_headObject.DirectionIn]);
            }
        }

        public void StopRewind()
        {
            if (_state == State.Rewinding)
            {
                // Perform speed up for drama!
                _maxInterval = _maxInterval <= 100 ? 100 : _maxInterval - 10;
                _maxInterval = (int)Math.Max(_maxInterval, _updateIntervalFloat);
                // Leaving rewind makes the interval 10% longer, e.g. 150 becomes 165 before the
                // clamp, giving a short slower stretch.
                _updateIntervalFloat *= 1.1f;
                _updateIntervalFloat = MathHelper.Clamp(_updateIntervalFloat, _minInterval, _maxInterval);
                _updateInterval = (int)_updateIntervalFloat;

                _rewindSteps = 0;
                _state = State.Alive;
                _grid.SendGridEvent(this, GridEventType.SnakeRewindEnd, _headObject);

                _headSpeedPhaser.StartFloatPhaser(2000, 0, 1, Phaser.PhaseFunction.Linear);
            }
        }

        public void ResumeFromPause()
        {
            switch (_state)
            {
                case State.Rewinding:
                    break;

                case State.Alive:
                    // Start a quick snail for effect after resuming from pause
                    SetSnail(2000, 0.0f);
                    break;
            }
        }

        public void SlowDown(float percentage)
        {
            // Increase the update interval by the given percentage
            _updateIntervalFloat *= (1 + percentage);
            _updateIntervalFloat = MathHelper.Clamp(_updateIntervalFloat, _minInterval, _maxInterval);
            _updateInterval = (int)_updateIntervalFloat;
        }

        public void Grow(int lengthIncrease)
        {
            // We manipulate the target size of the snake here and the engine will then gradually update
            // the actual length of the snake until it matches the target lenght.
            _targetLength += lengthIncrease;
        }

        public void SetSnail(int duration, float lowSpeed)
        {
            // The multiplier rises from lowSpeed to 1 along a Power4 curve, so the snake stays
            // slow at first and then recovers quickly.
            _headSpeedPhaser.StartFloatPhaser(duration, lowSpeed, 1, Phaser.PhaseFunction.Power4);
        }

        public void SetTargetSize(int size)
        {
            _targetLength = size;
        }

        public void SetSpeedDamper(float percentage)
        {
            // A damper of 0.2 gives a factor of 0.8, slowing the head and the tail by 20%.
            _speedDamper = 1.0f - percentage;
        }

        // Retrieves the crash delay percentage for the current crash helmet level
        private float GetCrashHelmetPercentage()
        {
            float[] crashDelayData = new float[]
            { 
                0.1f,
                0.15f,
                0.2f,
                0.3f, 
                0.4f,
                0.6f
            };

            int level = _stashManager.GetItemLevel("crashhelmet");
            // The helmet level indexes this table directly, so levels must lie between 0 and 5.
            return crashDelayData[level];
        }

        public void SetDirection(Direction direction)
        {
            // Allow buffering for the next snake head move only if the state is normal
            if (_state == State.Alive || _state == State.Crashing)
            {
                // A direction is queued only if the buffer has room, it differs from the last
                // queued direction, and it is not that direction's reverse, so the snake can never
                // turn straight back into itself.
                bool b1 = (_direction.Count < _directionBufferSize);
                bool b2 = (direction != _direction.Last());
                bool b3 = ((int)direction != DirLookup.DirToInverse[(int)_direction.Last()]);

                // If the buffer isn't already full, let's just store the previous direction and return
                if (b1 && b2 && b3)
                {
                    // Store the new direction - the snake will run with this until we change it
                    // with a meaningful value
                    _direction.Enqueue(direction);

                    _grid.SendGridEvent(this, GridEventType.SnakeDirectionAccepted, _headObject);
                }
            }
        }

        public void Update(GameTime gameTime)
        {
            float phaserSpeed;
            float phaserSpeedTail;

            _impactShieldPhaser.Update(gameTime);
            _headSpeedPhaser.Update(gameTime);

            phaserSpeed = _headSpeedPhaser.CurrentFloat * _speedDamper;

            if (_targetLength == _length)
            {
                phaserSpeedTail = phaserSpeed;
            }
            else if (_targetLength > _length)
            {
                // While growing, the tail moves at half the head speed, and not at all below 5
                // segments, so the head pulls away and the snake gets longer.
                phaserSpeedTail = _length < 5 ? 0 : (phaserSpeed * 0.5f);
            }
            else
            {
                // When shrinking the tail speeds up by 1 plus the integer ratio _length /
                // _targetLength, e.g. length 12 and target 5 gives 1 + 2 = 3 times the head speed.
                // A target of zero would divide by zero here.
                phaserSpeedTail = phaserSpeed * (1.0f + (_length / _targetLength));
            }

            // Execute now, check out the state to determine what to do
            switch (_state)
            {
                //
                // Alive
                //
                case State.Alive:
                    {
                        // Okay, the only reason we're deducting 250ms here, is that we are accounting for the duration of one grid position
                        // update. Let's say that our snake's starting speed is 500 and that we every second increase the speed by 1ms. 
                        // That way, we'll cover more square in the same time span. The speed of the game will in other words increase 
                        // exponentially which mean that there's a steadily increasing amount of challenge in the gameplay.
                        _updateIntervalElapsed -= gameTime.ElapsedGameTime.Milliseconds;
                        if (_updateIntervalElapsed < 0)
                        {
                            _updateIntervalFloat *= 0.999f;
                            _updateIntervalFloat = MathHelper.Clamp(_updateIntervalFloat, _minInterval, _maxInterval);
                            _updateInterval = (int)_updateIntervalFloat;
                            // The interval shrinks by 0.1% once every 250 ms of Alive time, e.g.
                            // 330 becomes about 329.67, so the speed rises gradually and stays
                            // within _minInterval and _maxInterval.
                            _updateIntervalElapsed += 250;
                        }

                        _headUpdateElapsed += (int)(gameTime.ElapsedGameTime.Milliseconds * phaserSpeed);
                        _tailUpdateElapsed += (int)(gameTime.ElapsedGameTime.Milliseconds * phaserSpeedTail);

                        if (_tailObject != _headObject)
                        {
                            if (_tailUpdateElapsed > _updateInterval)
                            {
                                while (_tailUpdateElapsed > _updateInterval)
                                {
                                    _tailUpdateElapsed -= _updateInterval;
                                    MoveTail();
                                    _grid.SendGridEvent(this, GridEventType.SnakeTailMoved, _tailObject);
                                }
                            }
                            else
                            {
                                _tailUpdatePercentage = (float)_tailUpdateElapsed / (float)_updateInterval;
                                _tailObject.SourceRectangle = GetSnakeRectangle(_tailObject.DirectionOut, _tailObject.DirectionIn, (1.0f - _tailUpdatePercentage));
                            }
                        }
                        if (_headUpdateElapsed < _updateInterval)
                        {
                            _headUpdatePercentage = (float)_headUpdateElapsed / (float)_updateInterval;
                            // The head frame bends towards the next queued turn if there is one,
                            // so the turn shows before the head leaves the square.
                            Direction dir = (_direction.Count == 1 ? _direction.First() : _direction.ElementAt(1));
                            _headObject.SourceRectangle = GetSnakeRectangle(_headObject.DirectionIn, dir, _headUpdatePercentage);
                        }
                        else
                        {
                            MoveHead();
                        }

                        break;
                    }

                //
                // Crashing
                //
                case State.Crashing:
                    {
                        _crashingElapsed += (int)(gameTime.ElapsedGameTime.Milliseconds * _headSpeedPhaser.CurrentFloat);
                        // The crash grace period scales with the helmet percentage and the current
                        // interval, e.g. 0.5 * 200 * 1.0 = 100 ms before the crash becomes final.
                        float crashingDelay = (int)(_crashingDelayPercent * _updateInterval * _headSpeedPhaser.CurrentFloat);

                        // While the snake is crashing, we check whether any further input from the user will save the snake,
                        // so we'll check that we're able to move the snake in the queued direction and if we can, we continue
                        // playing from the crashing state.
                        if (_direction.Count > 1)
                        {
                            _direction.Dequeue();
                            if (CanMove(_direction.First()))
                            {
                                _state = State.Alive;
                                // Jumping into Alive uses the head and tail speeds worked out
                                // above, so the resumed move uses the current phaser values.
                                goto case State.Alive;
                            }
                        }
                        else
                        if (_crashingElapsed >= crashingDelay)
                        {
                            // No additional input - let's change the state of the game to stopped so that the game engine can take
                            // appropriate measures.
                            _headObject.SourceRectangle = GetSnakeRectangle(_headObject.DirectionIn, _direction.First(), 1.0f);
                            _state = State.Crashed;
                            _grid.SendGridEvent(this, GridEventType.SnakeCrashed, _headObject);
                        }
                        break;
                    }

                //
                // Rewinding
                //
                case State.Rewinding:
                    {
                        _headUpdateElapsed += (int)(gameTime.ElapsedGameTime.Milliseconds * phaserSpeed);

                        // Rewind ends once the snake is no longer than _minRewindLength or has
                        // taken _maxRewindSteps steps, so it cannot eat up the whole body.
                        if (_length <= _minRewindLength || _rewindSteps >= _maxRewindSteps)
                        {
                            StopRewind();
                        }

                        // While rewinding, phaserSpeed is negative (it ramps towards
                        // _rewindSpeed), so _headUpdateElapsed counts down, and each time it drops
                        // to zero or below the head steps back one square.
                        if (_headUpdateElapsed > 0)
                        {
                            _headUpdatePercentage = (float)_headUpdateElapsed / (float)_updateInterval;
                            _headObject.SourceRectangle = GetSnakeRectangle(_headObject.DirectionIn, _headObject.DirectionOut, _headUpdatePercentage);
                        }
                        else
                        {
                            // One interval is added back before the step, so the next rewind step
                            // also waits a full interval.
                            _headUpdateElapsed += _updateInterval;
                            RewindHead();
                            _grid.SendGridEvent(this, GridEventType.SnakeHeadMoved, _headObject);
                        }
                        break;
                    }
            }
        }

        // Return what's in front of us
        public MatoObject GetNextHeadObject()
        {
            Point dirToPoint = DirLookup.DirToPoint[(int)_direction.First()];
            return _grid.GetObject(_headObject.GridPosition.X + dirToPoint.X, _headObject.GridPosition.Y + dirToPoint.Y);
        }

        /// <summary>
        /// Determines if the snake can move.
        /// </summary>
        /// <returns>True if the snake can move, otherwise false.</returns>
        public Boolean CanMove()
        {
            return _canEnterObject[(int)GetNextHeadObject().ObjectType];
        }

        public Boolean CanMove(Direction direction)
        {
            Point dirToPoint = DirLookup.DirToPoint[(int)direction];
            MatoObject objNextHead = _grid.GetObject(_headObject.GridPosition.X + dirToPoint.X, _headObject.GridPosition.Y + dirToPoint.Y);
            return _canEnterObject[(int)objNextHead.ObjectType];
        }

        public void MoveTail()
        {
            Direction dir = _tailObject.DirectionOut;
            Point tailNext = _tailObject.GridPosition;
            _grid.ReleaseObject(_tailObject);
            Point p = DirLookup.DirToPoint[(int)dir];
            tailNext.X += p.X;
            tailNext.Y += p.Y;
            _tailObject = _grid.GetObject(tailNext.X, tailNext.Y);
            _length--;
        }

        /// <summary>
        /// Moves the snake's head one grid square forward.
        /// </summary>
        public void MoveHead()
        {
            // Since the head of the snake normally are in motion, we will keep a queue of directions it needs to travel in. We can
            // queue the next direction at any time, but we need to be sure that we don't reverse the snake's direction, since this
            // will make the snake unable to move in the next move.
            if (_direction.Count > 1)
                _direction.Dequeue();

            // Find out direction that the snake is going in 
            Point p = DirLookup.DirToPoint[(int)_direction.First()];
            p.X += _headObject.GridPosition.X;
            p.Y += _headObject.GridPosition.Y;

            // Make sure we move the tail if the head is about to go into the position where the tail is.
            // Only move the tail if it's far enough into the grid square
            if (p == _tailObject.GridPosition && _tailUpdatePercentage >= 0.75f)
            {
                _tailUpdateElapsed = 0;
                MoveTail();
            }

            // Check whether there's an obstacle in front of us
            if (!_grid.CanEnterSquare(p.X, p.Y))
            {
                // We've crashed bad, stop game and force re-start
                _state = State.Crashing;
                _crashingElapsed = 0;

                float crashDelay = (int)(_crashingDelayPercent * _updateInterval * _headSpeedPhaser.CurrentFloat);

                if (_impactShield)
                {
                    _impactShieldPosition = _headObject.DrawPosition;

                    // The shield faces away from the last queued direction, back towards the
                    // snake.
                    _impactShieldRotation = DirLookup.DirToRotation[DirLookup.DirToInverse[((int)GetDirection())]];
                    // The shield fades from 1 to 0 over the same delay the Crashing state waits,
                    // so it is gone when the crash becomes final.
                    _impactShieldPhaser.StartFloatPhaser((int)crashDelay, 1, 0, Phaser.PhaseFunction.Linear);
                    _grid.SendGridEvent(this, GridEventType.SnakeImpactShield, _headObject);
                }

                _grid.SendGridEvent(this, GridEventType.SnakeCrashing, _headObject);

                return;
            }
           
            _headObject.DirectionOut = _direction.First();
            // The incoming direction sits in the low 4 bits and the outgoing one in the next 4,
            // forming the index into the heading table; every DirLookup index in this class uses
            // the same packing.
            int heading = DirLookup.DirToHeading[(int)_headObject.DirectionIn | ((int)_headObject.DirectionOut << 4)];

            switch (heading)
            {
                case DirLookup.SNAKE_AHEAD: _headObject.TextureRotation += 180.0f * (MathHelper.Pi / 180.0f); break;
                case DirLookup.SNAKE_TURN_LEFT: _headObject.TextureRotation += 90.0f * (MathHelper.Pi / 180.0f); break;
                case DirLookup.SNAKE_TURN_RIGHT: _headObject.TextureRotation -= 90.0f * (MathHelper.Pi / 180.0f); break;
            }

            _headObject.SourceRectangle = GetSnakeRectangle(_headObject.DirectionOut, _headObject.DirectionIn, 1.0f);

            // Get the new head position and reserve it for our own use
            _headObject = _grid.GetObject(p.X, p.Y);
            // Only one interval is subtracted, so time left over carries into the next square; a
            // long frame can leave elapsed above the interval until the next Update.
            _headUpdateElapsed -= _updateInterval;
            _headUpdatePercentage = (float)_headUpdateElapsed / (float)_updateInterval;

            // Notify the game engine that the snake has eaten a fruit
            if (_headObject.ObjectType == MatoObjectType.Fruit)
            {
                _grid.SendGridEvent(this, GridEventType.SnakeEatingFruit, _headObject);
            }

            // The fruit event is sent before the square is reserved and retyped as Snake, so
            // handlers still see it as a Fruit square.
            _grid.ReserveObject(_headObject);

            _headObject.ObjectType = MatoObjectType.Snake;
            _headObject.DirectionIn = (Direction)(DirLookup.DirToInverse[(int)_direction.First()]);
            _headObject.TextureRotation = DirLookup.DirToRotation[(int)_headObject.DirectionIn];
            _headObject.SourceRectangle = GetSnakeRectangle(_headObject.DirectionIn, Direction.None, 0.0f);

            // Length grows by one for each head step and drops by one for each tail step, so it
            // changes only when the two move at different speeds.
            _length++;

            _grid.SendGridEvent(this, GridEventType.SnakeHeadMoved, _headObject);
        }

        /// <summary>
        /// Moves the head of the snake backwards in direction that it came from, when in rewind state.
        /// </summary>
        public void RewindHead()
        {
            Direction dir = _headObject.DirectionIn; // Find out direction that the snake is going in (head->in, tail->out)
            _length--;
            _rewindSteps++;

            _grid.ReleaseObject(_headObject);

            Point p = _headObject.GridPosition;
            Point p2 = DirLookup.DirToPoint[(int)dir];
            p.X += p2.X;
            p.Y += p2.Y;

            _headObject = _grid.GetObject(p.X, p.Y);

            int heading = DirLookup.DirToHeading[(int)_headObject.DirectionIn | ((int)_headObject.DirectionOut << 4)];
            switch (heading)
            {
                case DirLookup.SNAKE_AHEAD: _headObject.TextureRotation += 180.0f * (MathHelper.Pi / 180.0f); break;
                // Rewinding runs the turn backwards, so the left and right rotations are the
                // reverse of those in MoveHead.
                case DirLookup.SNAKE_TURN_LEFT: _headObject.TextureRotation -= 90.0f * (MathHelper.Pi / 180.0f); break;
                case DirLookup.SNAKE_TURN_RIGHT: _headObject.TextureRotation += 90.0f * (MathHelper.Pi / 180.0f); break;

            }

            // Go to the appropriate body part in the proper direction
            _headUpdatePercentage = (float)_headUpdateElapsed / (float)_updateInterval;
            _headObject.SourceRectangle = GetSnakeRectangle(_headObject.DirectionIn, _headObject.DirectionOut, _headUpdatePercentage);

            // Clear the current queue
            _direction.Clear();
            // After each backward step the queue holds only the reverse of the new head's incoming
            // side, so the rewind follows the body's path.
            _direction.Enqueue((Direction)DirLookup.DirToInverse[(int)_headObject.DirectionIn]);
        }

        // Gets the draw position of the snake's head
        public Vector2 GetHeadDrawPosition()
        {
            return _headObject.DrawPosition;
        }
        public Vector2 GetPercentageHeadDrawPosition()
        {
            // Get the current direction of the snake in terms of a vector - e.g. Direction.Right can be expressed as the vector (1,0), down as (0,1), etc
            Point dirpoint = DirLookup.DirToPoint[(int)_direction.First()];
            Vector2 nextPosition = new Vector2((float)dirpoint.X, (float)dirpoint.Y);

            // 28/32 - we want to shave some units from the maximum vector shift because of the actual snake texture - it's not the entire square - and visually
            // the percentage movement is too much without adjusting it with this factor relative to the tile shift size (TILE_SIZE)
            nextPosition = nextPosition * (32.0f * _headUpdatePercentage) - (nextPosition * 28.0f);

            // Add the actual position of the head to the next position to get the combined position of where the head is to be drawn
            nextPosition = nextPosition + _headObject.DrawPosition;

            return nextPosition;
        }

        // Gets the draw position of the snake's tail, shifted by how far it has moved into its square
        public Vector2 GetPercentageTailDrawPosition()
        {
            // Get the current direction of the snake's tail in terms of a vector - e.g. Direction.Right can be expressed as the vector (1,0), down as (0,1), etc
            // We want the inverse of the tails's DirectionOut here...so first get the inverse direction (opposite direction) by going through DirLookup.DirToInverse
            // and then go through DirLookup.DirToPoint to get the vector.
            Point dirpoint = DirLookup.DirToPoint[DirLookup.DirToInverse[(int)_tailObject.DirectionOut]];
            Vector2 nextPosition = new Vector2((float)dirpoint.X, (float)dirpoint.Y);

            // Shift the tail by its percentage of the tile size
            nextPosition = nextPosition * (32.0f * _tailUpdatePercentage) - (nextPosition * 32.0f);

            // Add the actual position of the tail to the next position to get the combined position of where the tail is to be drawn
            nextPosition = nextPosition + _tailObject.DrawPosition;

            return nextPosition;
        }

        public Direction GetDirection()
        {
            return _direction.Last();
        }

        /// <summary>
        /// Gets the source rectangle for a particular snake body part for drawing based on the current progress on the grid - in other words,
        /// is the snake currently moving into or out of the grid square. We're using this to get a smooth drawing between each segment
        /// and each body grid position. 
        /// </summary>
        /// <param name="dirIn">The direction from the previous grid position the snake entered this square.</param>
        /// <param name="dirOut">The direction the snake leaves this square in.</param>
        /// <param name="percentage">The percentage of the snake being in this position on the grid. If it's 0, the snake is just entering the square, if it's 1,
        /// it's just about to enter the next grid square.</param>
        /// <returns>The rectangle for the source texture representing the snake's body part.</returns>
        private Rectangle GetSnakeRectangle(Direction dirIn, Direction dirOut, float percentage)
        {
            Rectangle texRect = Rectangle.Empty;

            // Make sure percentage is sane
            percentage = (float.IsNaN(percentage) ? 0.0f : percentage);
            percentage = (percentage > 1.0f ? 1.0f : percentage);
            percentage = (percentage < 0.0f ? 0.0f : percentage);

            // Gets the percentage relative to the maximum body length position. We're taking percentage here 
            // so that we have more than one graphic step per grid position.
            int perc = (int)MathHelper.Lerp(0.0f, 32.0f, percentage);

            switch (DirLookup.DirToHeading[(int)dirIn | ((int)dirOut << 4)])
            {
                // Snake heading ahead in the same direction it came from
                case DirLookup.SNAKE_AHEAD:
                    texRect = _snakeBodyRectAhead[perc];
                    break;

                // Snake heading left in the same direction it came from
                case DirLookup.SNAKE_TURN_LEFT:
                    texRect = _snakeBodyRectLeft[perc];
                    break;

                // Snake heading right in the same direction it came from
                case DirLookup.SNAKE_TURN_RIGHT:
                    texRect = _snakeBodyRectRight[perc];
                    break;
            }

            return texRect;
        }

        /// <summary>
        /// Updates the source rectangle for the snake's tail.
        /// </summary>
        /// <param name="dirIn">The direction from the previous grid position the snake is currently located in.</param>
        /// <param name="dirOut">The direction from the previous grid position the snake will go out in.</param>
        /// <param name="percentage">The percentage of the snake tail being in the grid square we'ren here.</param>
        private void UpdateTailRectangle(Direction dirIn, Direction dirOut, float percentage)
        {
            // Gets the percentage relative to the maximum body length position
            int perc = (int)MathHelper.Lerp(0.0f, 32.0f, 1.0f - percentage);

            switch (DirLookup.DirToHeading[(int)dirIn | ((int)dirOut << 4)])
            {
                // Snake heading ahead in the same direction it came from
                case DirLookup.SNAKE_AHEAD:
                    _tailObject.SourceRectangle = _snakeBodyRectAhead[perc];
                    break;

                // Snake tail heading right uses the left texture
                case DirLookup.SNAKE_TURN_RIGHT:
                    _tailObject.SourceRectangle = _snakeBodyRectLeft[perc];
                    break;

                // Snake tail heading left uses the right texture
                case DirLookup.SNAKE_TURN_LEFT:
                    _tailObject.SourceRectangle = _snakeBodyRectRight[perc];
                    break;
            }
        }

        /// <summary>
        /// Gets the current state of the snake. Refer to the State enum for possible states.
        /// </summary>
        /// <returns>Current state of the snake.</returns>
        public State GetState()
        {
            return _state;
        }

        public void SetSnakeHeadCosmetics()
        {
            const string txHeadRenlevan = "snake_head_renlevan";
            const string txHeadRed = "snake_head_glow";
            const string txHeadKing = "snake_head_king";
            const string txHeadQueen = "snake_head_queen";
            const string txHeadTalking = "snake_head_talking";
            const string txHeadCat = "snake_head_cat";
            const string txHeadGhost = "snake_head_ghost";
            const string txHeadSnake = "snake_head_snake";
            const string txHeadEyes = "snake_head_eyes";

            string currentHelmet = _stashManager.GetActiveItem("snakehead");
            string spriteMapHeadName = null;
            Rectangle rect = Rectangle.Empty;

            if (currentHelmet != null)
            {
                // If the user is currently wearing a visible helmet, let's try and see if we can find the helmet
                // in the sprite sheet - if not, we'll fallback to no helmet and draw the snake using the default body texture.
                if (_stashManager.GetItemLevel(currentHelmet) != 0)
                {
                    switch (currentHelmet)
                    {
                        case "renlevanhead":
                            spriteMapHeadName = txHeadRenlevan;
                            break;

                        case "redhead":
                            spriteMapHeadName = txHeadRed;
                            break;

                        case "eyeshead":
                            spriteMapHeadName = txHeadEyes;
                            break;

                        case "realsnakehead":
                            spriteMapHeadName = txHeadSnake;
                            break;
                        
                        case "ghosthead":
                            spriteMapHeadName = txHeadGhost;
                            break;
                        
                        case "cathead":
                            spriteMapHeadName = txHeadCat;
                            break;

                        case "talkinghead":
                            spriteMapHeadName = txHeadTalking;
                            break;

                        case "queenhead":
                            spriteMapHeadName = txHeadQueen;
                            break;

                        case "kinghead":
                            spriteMapHeadName = txHeadKing;
                            break;
                    }

                    // Go through the sprite maps and see if we can get hold of the snake head texture
                    if (spriteMapHeadName != null)
                    {
                        _snakeCosmeticsHeadSpriteSheet = _spriteSheet;
                        if (!_spriteMap.TryGetValue(spriteMapHeadName, out rect))
                        {
                            _snakeCosmeticsHeadSpriteSheet = _commonSpriteSheet;
                            if (!_commonSpriteMap.TryGetValue(spriteMapHeadName, out rect))
                            {
                                _snakeCosmeticsHeadSpriteSheet = null;
                            }
                        }
                    }
                }
            }

            _snakeCosmeticsHeadRect = rect;
            _snakeHeadOrigin = new Vector2(_snakeCosmeticsHeadRect.Width * 0.5f, _snakeCosmeticsHeadRect.Height * 0.5f);
        }

        public void DrawCosmeticHead(SpriteBatch spriteBatch, Color drawColor, Vector2 position, float scale)
        {
            // The cosmetic head faces the last queued direction, so it turns as soon as input is
            // buffered.
            float rotation = DirLookup.DirToRotation[DirLookup.DirToInverse[(int)GetDirection()]];

            // Draw the snake head based on the position of it and the camera's matrix
            spriteBatch.Begin(
                SpriteSortMode.Deferred,
                BlendState.AlphaBlend,
                SamplerState.LinearClamp,
                null,
                null,
                null,
                _camera.GetGameMatrix(Vector2.One)
            );
            if (_snakeCosmeticsHeadSpriteSheet != null)
            {
                spriteBatch.Draw(
                   _snakeCosmeticsHeadSpriteSheet,
                   position,
                   _snakeCosmeticsHeadRect,
                   drawColor,
                   rotation,
                   _snakeHeadOrigin,
                   scale,
                   SpriteEffects.None,
                   0.1f
               );
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the snake impact shield.
        /// </summary>
        /// <param name="spriteBatch">The sprite batch to draw with.</param>
        /// <param name="drawColor">The color to tint the shield with.</param>
        public void DrawImpactShield(SpriteBatch spriteBatch, Color drawColor)
        {
            // The shield is drawn only while it is fading; its alpha follows the phaser from 1
            // down to 0.
            if (_impactShield && _impactShieldPhaser.CurrentFloat > 0)
            {
                // Draw the impact shield based on its position and the camera's matrix
                spriteBatch.Begin(
                    SpriteSortMode.Deferred,
                    BlendState.AlphaBlend,
                    SamplerState.LinearClamp,
                    null,
                    null,
                    null,
                    _camera.GetGameMatrix(Vector2.One)
                );
                spriteBatch.Draw(
                    _commonSpriteSheet,
                    _impactShieldPosition,
                    _impactShieldRect,
                    drawColor * _impactShieldPhaser.CurrentFloat,
                    _impactShieldRotation,
                    _impactShieldOrigin,
                    1.0f,
                    SpriteEffects.None,
                    0.05f
                );
                spriteBatch.End();
            }
        }
    }
}
