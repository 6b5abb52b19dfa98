using Microsoft.Xna.Framework.Input.Touch;

namespace Renlevan.Tests
{
    /// <summary>
    /// The first screens, playing and pausing, in the whole game as the host starts it. A finger on
    /// the screen is a touch given to the game window's touch panel; a button is tapped through its
    /// own gesture handler.
    /// </summary>
    [Collection("GraphicsDevice")]
    public class GameJobsTests : GameHarness
    {
        /// <summary>The player taps a button: its client event, wired by its screen, is raised.</summary>
        void TapButton(object screen, string button)
        {
            object component = Field<object>(screen, button);
            OnGame(() => typeof(UIComponent).GetMethod("SendGestureEvent", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(component, new object[] { GestureType.Tap, 0f }));
        }

        /// <summary>A finger on the window at a point: pressed in one frame, lifted in a later one.</summary>
        void Touch(Vector2 position)
        {
            object touchPanel = OnGame(() => typeof(GameWindow).GetField("TouchPanelState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_game.Window));
            MethodInfo addEvent = typeof(TouchPanelState).GetMethod("AddEvent", BindingFlags.Instance | BindingFlags.NonPublic,
                new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) });
            OnGame(() => addEvent.Invoke(touchPanel, new object[] { 1, TouchLocationState.Pressed, position, false }));
            OnGame(() => addEvent.Invoke(touchPanel, new object[] { 1, TouchLocationState.Released, position, false }));
        }

        /// <summary>The player taps the pause button, in the screen's top left corner.</summary>
        PauseUIScreen TapPauseButton(MatoPeliScreen play)
        {
            Rectangle area = Field<Rectangle>(Field<PauseButton>(play, "_pauseButton"), "_buttonArea");
            Touch(OnGame(() => ((Camera2D)GlobalData.Camera).NativeToPlatform(area.Center.ToVector2())));
            return WaitFor<PauseUIScreen>(10);
        }

        /// <summary>The snake eats a point fruit put right in its way.</summary>
        void EatAFruit(MatoPeliScreen play)
        {
            Snake snake = Field<Snake>(play, "_snake");
            int score = OnGame(() => Scores(play).Score);
            OnGame(() => Field<Fruits>(play, "_fruits").AddFruit(FruitType.Point, snake.GetNextHeadObject().GridPosition, 10000));
            WaitUntil(() => OnGame(() => Scores(play).Score) > score, 10);
        }

        /// <summary>A returning player's game, played by the script once the game screen's snake is out and moving.</summary>
        void PlayMoving(Action<MatoPeliScreen, Snake> script)
        {
            ReturningPlayer();
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(5);
                Snake snake = Field<Snake>(play, "_snake");
                WaitUntil(() => OnGame(() => snake.GetState() == Snake.State.Alive && snake.Length > 0), 30);
                // The board's own fruits are taken away, so the snake eats only those the script puts.
                Fruits fruits = Field<Fruits>(play, "_fruits");
                OnGame(() => { fruits.FruitList.ToList().ForEach(fruits.RemoveFruit); return 0; });
                script(play, snake);
            });
        }

        Point Head(Snake snake)
        {
            return OnGame(() => Field<MatoObject>(snake, "_headObject").GridPosition);
        }

        /// <summary>The window loses or gets back its focus: the app leaves or comes back.</summary>
        void SetWindowFocus(bool focused)
        {
            object platform = typeof(Game).GetField("Platform", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_game);
            OnGame(() => platform.GetType().GetProperty("IsActive").GetSetMethod(true).Invoke(platform, new object[] { focused }));
        }

        [Fact]
        public void FirstLaunchAsksForTheControlAndThePickIsSavedAndStartsTheGame()
        {
            Settings.WriteSetting<int>("lastrewardday", DateTime.Today.DayOfYear);
            Play(() =>
            {
                // The game screen waits under the popup, its snake still at the start.
                SelectControlScreen select = WaitFor<SelectControlScreen>(30);
                MatoPeliScreen play = (MatoPeliScreen)Screens()[0];
                Snake snake = Field<Snake>(play, "_snake");
                Point start = Head(snake);

                TapButton(select, "_swipeControlButton");
                Assert.Equal(1, Settings.ReadSetting<int>("controlscheme", -1));
                Assert.Equal(start, Head(snake));
                TapButton(select, "_okButton");
                WaitFor<MatoPeliScreen>(10);
                Assert.Equal(SnakeController.Scheme.Swipe, OnGame(() => Field<SnakeController.Scheme>(Field<SnakeController>(play, "_snakeController"), "_controlScheme")));
                WaitUntil(() => Head(snake) != start, 30);
            });
        }

        [Fact]
        public void TheSnakeTurnsByTheTapControlEatsScoresGrowsAndCrashes()
        {
            PlayMoving((play, snake) =>
            {
                // A touch on the left of the screen turns the snake heading down to its left.
                Point start = Head(snake);
                Touch(new Vector2(1, _game.GraphicsDevice.Viewport.Height / 2));
                WaitUntil(() => Head(snake).X < start.X, 10);

                // A point fruit right in its way is eaten: a point, a fruit and a square of growth.
                int score = OnGame(() => Scores(play).Score);
                int fruit = OnGame(() => Scores(play).Fruit);
                int target = OnGame(() => snake.TargetLength);
                EatAFruit(play);
                Assert.Equal(score + 1, OnGame(() => Scores(play).Score));
                Assert.Equal(fruit + 1, OnGame(() => Scores(play).Fruit));
                Assert.Equal(target + 1, OnGame(() => snake.TargetLength));

                // Nobody steers on: it runs into the left wall, and a popup of the crash comes up.
                WaitUntil(() => OnGame(() => snake.GetState()) == Snake.State.Crashed, 30);
                WaitUntil(() => Screens().Last() is RewindUIScreen || Screens().Last() is GameOverUIScreen, 30);
            });
        }

        [Fact]
        public void PauseButtonAndTheAppLeavingPauseTheGameWhichResumesEndsAndKeepsSettingsAndSounds()
        {
            PlayMoving((play, snake) =>
            {
                PauseUIScreen pause = TapPauseButton(play);
                TapButton(pause, "_backButton");
                WaitFor<MatoPeliScreen>(10);
                Point at = Head(snake);
                WaitUntil(() => Head(snake) != at, 10);

                // Another activity covers the game and its surface stays: the game is brought back.
                OnGame(() => Call(_activity, "OnPause"));
                GameScreen left = TopScreen();
                OnGame(() => Call(_activity, "OnResume"));
                WaitFor<PauseUIScreen>(30, left);

                // The app leaves: paused and saved; it comes back, on a new surface, to the game behind the pause popup.
                SetWindowFocus(false);
                WaitUntil(() => (left = Screens().Last()) is PauseUIScreen, 10);
                SetWindowFocus(true);
                pause = WaitFor<PauseUIScreen>(30, left);
                Assert.IsType<MatoPeliScreen>(Screens()[0]);

                IAudioPolicy audio = Service<IAudioPolicy>();
                TapButton(pause, "_soundsButton");
                Assert.False(OnGame(() => audio.IsAudioTypeEnabled(AudioType.Master)));
                TapButton(pause, "_settingsButton");
                Assert.IsType<SettingsUIScreen>(Screens().Last());
                Back(Screens().Last());
                WaitFor<PauseUIScreen>(10);
                TapButton(pause, "_exitButton");
                WaitFor<GameOverUIScreen>(10);
            });
        }

        [Fact]
        public void FruitScoreUnlockedLevelMissionsAndSettingsAreKeptOverARestart()
        {
            int fruit = 0, score = 0, fruitsForMission = 0;
            PlayMoving((play, snake) =>
            {
                EatAFruit(play);
                OnGame(() => Service<IGameState>().UnlockLevel(1));
                PauseUIScreen pause = TapPauseButton(play);
                TapButton(pause, "_soundsButton");
                TapButton(pause, "_exitButton");
                WaitFor<GameOverUIScreen>(10);
                fruit = OnGame(() => Service<IGameState>().GetCurrencyBalance());
                score = OnGame(() => Scores(play).Score);
                fruitsForMission = OnGame(() => Service<IMissionManager>().GetActiveMission(0).CurrentCounters[Mission.Action.FruitCollected]);
            });
            Assert.True(fruit > 100);

            // The app again, from what the first run left in the settings and the saved files.
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(30);
                Assert.Equal(fruit, OnGame(() => Scores(play).Fruit));
                Assert.Equal(score, OnGame(() => Service<ILeaderboardManager>().GetHighScore()));
                Assert.True(OnGame(() => Service<IGameState>().IsLevelUnlocked(1)));
                Assert.Equal(fruitsForMission, OnGame(() => Service<IMissionManager>().GetActiveMission(0).CurrentCounters[Mission.Action.FruitCollected]));
                Assert.False(OnGame(() => Service<IAudioPolicy>().IsAudioTypeEnabled(AudioType.Master)));
                Assert.Equal(SnakeController.Scheme.TapSnakeHead, OnGame(() => Field<SnakeController.Scheme>(Field<SnakeController>(play, "_snakeController"), "_controlScheme")));
            });
        }
    }
}
