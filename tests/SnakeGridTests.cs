/*
 * Drives the snake and its fruits through a real MonoGame grid and checks what lands on each
 * square and which grid events fire. The constructor builds the grid, fruits and snake in the
 * screen's order, and sends every grid event to GridEventCallback, which records it and takes
 * eaten fruit off the board. RunUntil moves time forward in 50 ms frames until a wanted event
 * appears. StepHead, CountSquares and AssertCrash build on it. The tests then check the head's
 * moves, growth, crashes, where fruit is placed and when the grid counts as full.
 */
namespace Renlevan.Tests
{
    /// <summary>
    /// The snake and the fruits on the playfield, joined as MatoPeliScreen joins them: one MatoGrid
    /// of 14 x 22 squares, the Snake and Fruits on it, and grid events to a callback (a real
    /// window and GraphicsDevice: run under Xvfb).
    /// </summary>
    [Collection("GraphicsDevice")]
    public class SnakeGridTests : IDisposable
    {
        readonly TestGame _game;
        readonly MatoGrid _grid;
        readonly Fruits _fruits;
        readonly Snake _snake;
        /// <summary>
        /// Every grid event in arrival order; RunUntil only looks at the ones added after it
        /// starts, so an event seen earlier can never satisfy a later wait.
        /// </summary>
        readonly List<GridEvent> _events = new List<GridEvent>();
        /// <summary>
        /// Shared simulated clock: each frame adds 50 ms, and the total keeps growing across
        /// RunUntil calls, so every GameTime passed to the snake is later than the one before.
        /// </summary>
        TimeSpan _time = TimeSpan.Zero;

        public SnakeGridTests()
        {
            _game = new TestGame();
            // One frame is run so the game is initialised before its GraphicsDevice is handed to
            // the grid.
            _game.RunOneFrame();
            PlatformSupport.GlobalData.RenlevanGame = _game;
            _game.Services.AddService(typeof(IStashManager), new StashManager());

            // Every key the snake and the fruits look up, all on one square of the sheet.
            var spriteMap = new Dictionary<string, Rectangle>();
            // Body keys step by 3125 and are zero-padded to five digits: i = 3 gives
            // "snake_body_09375", i = 28 gives "snake_body_87500".
            for (int i = 0; i < 29; i++) { spriteMap["snake_body_" + (i * 3125).ToString("D5")] = new Rectangle(0, 0, 32, 32); }
            foreach (string turn in new[] { "ahead", "left", "right" })
            {
                // These suffixes continue the same 3125 sequence (29 × 3125 = 90625, up to 32 ×
                // 3125 = 100000).
                foreach (string step in new[] { "90625", "93750", "96875", "100000" }) { spriteMap["snake_" + turn + "_" + step] = new Rectangle(0, 0, 32, 32); }
            }
            spriteMap["fruit_cross"] = new Rectangle(0, 0, 22, 22);
            var commonSpriteMap = new Dictionary<string, Rectangle> { { "impact", new Rectangle(0, 0, 64, 64) } };

            // As MatoPeliScreen: a 14 x 22 grid, a snake of 10 starting at (6,1) heading down.
            _grid = new MatoGrid(_game.GraphicsDevice, 14, 22, null, spriteMap, GridEventCallback, false);
            // The tests rely on the state this sequence leaves: walls on the border (row 21 is
            // wall, and fruit only ever lands in x 1..12, y 1..20) and the snake's head on (6,1).
            _grid.CreateGridDrawPositions(false);
            _fruits = new Fruits(_grid, spriteMap, 0, Color.White);
            _snake = new Snake(_grid, 10, 300, new Point(6, 1), Direction.Down, null, spriteMap, null, commonSpriteMap);
            _grid.CreateEmptyGrid();
            _snake.InitializeSnake();
        }

        public void Dispose()
        {
            _game.Dispose();
        }

        /// <summary>
        /// The screen's part: a fruit the snake eats is taken off the board.
        /// </summary>
        void GridEventCallback(object sender, GridEvent gridEvent)
        {
            _events.Add(gridEvent);
            if (gridEvent.EventType == GridEventType.SnakeEatingFruit)
            {
                // Removing the fruit here is what leaves FruitList empty after the snake eats.
                _fruits.RemoveFruit(gridEvent.MatoObject.AttachedFruitObject);
            }
        }

        /// <summary>
        /// Runs 50 ms frames until the grid reports one of the given events; returns it.
        /// </summary>
        GridEvent RunUntil(params GridEventType[] types)
        {
            int seen = _events.Count;
            // At most 1000 frames, or 50 simulated seconds; if no wanted event has appeared by
            // then, the test fails instead of looping forever.
            for (int frame = 0; frame < 1000; frame++)
            {
                _time += TimeSpan.FromMilliseconds(50);
                _snake.Update(new GameTime(_time, TimeSpan.FromMilliseconds(50)));
                // One Update can raise several events, so this takes the earliest new event of a
                // wanted type.
                GridEvent found = _events.Skip(seen).FirstOrDefault(e => types.Contains(e.EventType));
                if (found != null) { return found; }
            }
            throw new Xunit.Sdk.XunitException("no " + string.Join("/", types) + " event");
        }

        MatoObject StepHead()
        {
            return RunUntil(GridEventType.SnakeHeadMoved).MatoObject;
        }

        int CountSquares(MatoObjectType type)
        {
            int count = 0;
            // Counts the whole 14 × 22 grid, wall squares included.
            for (int x = 0; x < 14; x++)
            {
                for (int y = 0; y < 22; y++) { if (_grid.GetObject(x, y).ObjectType == type) { count++; } }
            }
            return count;
        }

        /// <summary>The snake crashes from one square into an obstacle next to it, and is then crashed.</summary>
        void AssertCrash(GridEvent crash, Point from, Point into, MatoObjectType obstacle)
        {
            // SnakeCrashing is reported while the head is still on the square before the obstacle;
            // SnakeCrashed and the Crashed state follow in later frames.
            Assert.Equal(from, crash.MatoObject.GridPosition);
            Assert.Equal(obstacle, _grid.GetObject(into.X, into.Y).ObjectType);
            RunUntil(GridEventType.SnakeCrashed);
            Assert.Equal(Snake.State.Crashed, _snake.GetState());
        }

        // ---- Snake movement ----

        [Fact]
        public void SnakeHeadMovesOneSquareInItsDirection()
        {
            MatoObject head = StepHead();

            // From (6,1) heading down, the first step lands on (6,2).
            Assert.Equal(new Point(6, 2), head.GridPosition);
            Assert.Equal(MatoObjectType.Snake, _grid.GetObject(6, 2).ObjectType);
            Assert.Equal(new Point(6, 3), StepHead().GridPosition);
        }

        [Fact]
        public void SnakeTurnsButNeverStraightBack()
        {
            StepHead();
            // Up is straight back from Down, so it is ignored and the head carries on to (6,3).
            _snake.SetDirection(Direction.Up);
            Assert.Equal(new Point(6, 3), StepHead().GridPosition);

            _snake.SetDirection(Direction.Right);
            Assert.Equal(new Point(7, 3), StepHead().GridPosition);
        }

        [Fact]
        public void SnakeGrowsToItsTargetAndThenFreesItsTailSquares()
        {
            _snake.SetTargetSize(5);
            // Steps until the snake has reached the target length of 5.
            while (_snake.Length < 5) { StepHead(); }
            for (int i = 0; i < 3; i++)
            {
                StepHead();
                // The tail follows the head: one square more only until it catches up.
                Assert.InRange(_snake.Length, 5, 6);
            }
            // The grid holds one snake square more than Length; after Grow(3) below, Length 8
            // means 9 squares.
            Assert.Equal(_snake.Length + 1, CountSquares(MatoObjectType.Snake));
            // The start square has been freed once the tail moved past it.
            Assert.Equal(MatoObjectType.Empty, _grid.GetObject(6, 1).ObjectType);

            _snake.Grow(3);
            while (_snake.Length < 8) { StepHead(); }
            Assert.Equal(9, CountSquares(MatoObjectType.Snake));
        }

        // ---- Crashes ----

        [Fact]
        public void SnakeCrashesIntoTheWall()
        {
            // From (6,1), the head moves down through rows 2 to 20; the next square, (6,21), is
            // wall.
            GridEvent crash = RunUntil(GridEventType.SnakeCrashing);

            // The last free row is 20; row 21 is the wall.
            AssertCrash(crash, new Point(6, 20), new Point(6, 21), MatoObjectType.Wall);
        }

        [Fact]
        public void SnakeCrashesIntoItself()
        {
            // Six steps down take the head to (6,7); then right to (7,7) and up to (7,6), so
            // turning left aims it at (6,6), which the body still covers.
            for (int i = 0; i < 6; i++) { StepHead(); }
            _snake.SetDirection(Direction.Right);
            StepHead();
            _snake.SetDirection(Direction.Up);
            StepHead();
            _snake.SetDirection(Direction.Left);

            // SnakeHeadMoved is also waited for, so that if the head moved instead of crashing,
            // the test fails at the next assert rather than running on.
            GridEvent crash = RunUntil(GridEventType.SnakeCrashing, GridEventType.SnakeHeadMoved);

            Assert.Equal(GridEventType.SnakeCrashing, crash.EventType);
            AssertCrash(crash, new Point(7, 6), new Point(6, 6), MatoObjectType.Snake);
        }

        // ---- Fruit ----

        [Fact]
        public void FruitIsPlacedOnFreeSquaresOnly()
        {
            var squares = new HashSet<MatoObject>();
            for (int i = 0; i < 100; i++)
            {
                // Fruit is added with no position given, so the grid chooses each square.
                MatoObject square = _fruits.AddFruit(FruitType.Point, -1).AttachedMatoObject;
                // HashSet.Add returns false for a square already used, so all 100 squares must
                // differ.
                Assert.True(squares.Add(square));
                Assert.Equal(MatoObjectType.Fruit, square.ObjectType);
                Assert.NotEqual(new Point(6, 1), square.GridPosition);
                Assert.InRange(square.GridPosition.X, 1, 12);
                Assert.InRange(square.GridPosition.Y, 1, 20);
            }
        }

        [Fact]
        public void SnakeEatsTheFruitInItsWay()
        {
            // The fruit is placed on (6,2), the head's first step.
            FruitObject fruit = _fruits.AddFruit(FruitType.Point, new Point(6, 2), -1);

            GridEvent eating = RunUntil(GridEventType.SnakeEatingFruit);

            Assert.Same(fruit.AttachedMatoObject, eating.MatoObject);
            Assert.Empty(_fruits.FruitList);
            Assert.Equal(MatoObjectType.Snake, _grid.GetObject(6, 2).ObjectType);
            // The eaten square now belongs to the snake and no longer has a fruit attached.
            Assert.Null(_grid.GetObject(6, 2).AttachedFruitObject);
        }

        [Fact]
        public void GridReportsFullWhenNoSquareIsFree()
        {
            int added = 0;
            // AddFruit returns null once no square is free.
            while (_fruits.AddFruit(FruitType.Point, -1) != null) { added++; }

            // 12 x 20 free squares inside the walls, one of them under the snake.
            Assert.Equal(239, added);
            Assert.True(_grid.IsFull());
            // GridFull is raised only once, even though the grid stays full.
            Assert.Single(_events, e => e.EventType == GridEventType.GridFull);

            FruitObject fruit = _fruits.GetFruitObject(0);
            _fruits.RemoveFruit(fruit);
            Assert.False(_grid.IsFull());
            // The removed fruit's square is the only free one, so the next fruit must land on it.
            Assert.Same(fruit.AttachedMatoObject, _fruits.AddFruit(FruitType.Point, -1).AttachedMatoObject);
        }
    }
}
