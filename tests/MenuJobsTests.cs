/*
 * Three tests drive the menus that follow a crash, each as a delegate handed to the harness's
 * Play. Taps go through the named handler methods, each step waits with WaitFor for the screen it
 * expects, and the results are read from the game's services (IGameState, IAudioPolicy,
 * IMissionManager, ILevelManager) through OnGame.
 */
namespace Renlevan.Tests
{
    /// <summary>
    /// The menus after a crash, in the whole game as the host starts it, tapped through the
    /// buttons' own tap handlers.
    /// </summary>
    [Collection("GraphicsDevice")]
    public class MenuJobsTests : GameHarness
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor makes every test here
        /// start as a returning player.
        /// </summary>
        public MenuJobsTests()
        {
            ReturningPlayer();
        }

        [Fact]
        public void ACrashOffersARewindForFruitOrTheStoreWhenShortAndGivingUpEndsTheGame()
        {
            Play(() =>
            {
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(5);
                IGameState gameState = Service<IGameState>();

                // Nobody steers: the snake runs into the wall. The first rewind costs 5 fruit (the game
                // gives 100, and the snake may eat some on its way).
                RewindUIScreen rewind = WaitFor<RewindUIScreen>(60);
                // The balance is read just before the tap because the snake may have eaten fruit
                // on its way, so the cost is checked as a difference: 103 before means 98 after.
                int fruit = OnGame(() => gameState.GetCurrencyBalance());
                // The tap is made only once the rewind button reports itself enabled.
                WaitUntil(() => OnGame(() => Field<bool>(Field<object>(rewind, "_rewindButton"), "_enabled")), 5);
                Tap(rewind, "PurchaseButton_Tapped");
                Assert.Equal(fruit - 5, OnGame(() => gameState.GetCurrencyBalance()));
                Assert.Equal(Snake.State.Rewinding, OnGame(() => Field<Snake>(play, "_snake").GetState()));

                // The next rewind costs 10; short of fruit, the store opens for the missing ones, and
                // nothing is paid.
                OnGame(() => { Scores(play).SetFruit(4); return 0; });
                // The first rewind screen is passed along, so the popup returned is the new one
                // from the second crash.
                RewindUIScreen second = WaitFor<RewindUIScreen>(30, rewind);
                fruit = OnGame(() => gameState.GetCurrencyBalance());
                // The balance was set to 4, and fruit eaten before the second crash can raise it,
                // but anything up to 9 is still below the cost of 10, so the shortfall path is
                // taken.
                Assert.InRange(fruit, 4, 9);
                WaitUntil(() => OnGame(() => Field<bool>(Field<object>(second, "_rewindButton"), "_enabled")), 5);
                Tap(second, "PurchaseButton_Tapped");
                GameScreen store = TopScreen();
                Assert.IsType<StashUIScreen>(store);
                // The store asks for exactly the difference: with 6 fruit it opens for 4.
                Assert.Equal(10 - fruit, Field<int>(store, "_missingFruit"));
                Assert.Equal(fruit, OnGame(() => gameState.GetCurrencyBalance()));
                // The refused rewind leaves the snake crashed.
                Assert.Equal(Snake.State.Crashed, OnGame(() => Field<Snake>(play, "_snake").GetState()));

                // Closing the store returns to the second rewind popup, and giving up there leads
                // to game over.
                Back(store);
                WaitFor<RewindUIScreen>(5);
                Tap(second, "CancelButton_Tapped");
                WaitFor<GameOverUIScreen>(5);
            });
        }

        [Fact]
        public void GameOverOpensEachMenuTogglesSoundsAndReplays()
        {
            Play(() =>
            {
                GameOverUIScreen over = EndGame();

                // Each handler is paired with the type name of the screen it should open. Every
                // menu is closed again and game over is waited for, so each handler is tapped on
                // the same screen.
                foreach (var (handler, screen) in new[] {
                    ("LeaderboardButton_Tapped", "LeaderboardUIScreen"), ("StashButton_Tapped", "StashUIScreen"),
                    ("LevelButton_Tapped", "LevelUIScreen"), ("CreditsButton_Tapped", "CreditsUIScreen"),
                    ("SettingsButton_Tapped", "SettingsUIScreen") })
                {
                    Tap(over, handler);
                    GameScreen opened = TopScreen();
                    Assert.Equal(screen, opened.GetType().Name);
                    Back(opened);
                    WaitFor<GameOverUIScreen>(5);
                }

                IAudioPolicy audio = Service<IAudioPolicy>();
                // The sounds button toggles the master audio, so two taps bring it back to
                // enabled.
                Tap(over, "SoundsButton_Tapped");
                Assert.False(OnGame(() => audio.IsAudioTypeEnabled(AudioType.Master)));
                Tap(over, "SoundsButton_Tapped");
                Assert.True(OnGame(() => audio.IsAudioTypeEnabled(AudioType.Master)));

                // The old game screen is kept so the wait returns a new game screen. Assert.Single
                // then shows that no menu is left above it.
                MatoPeliScreen old = (MatoPeliScreen)Screens()[0];
                Tap(over, "PlayButton_Tapped");
                WaitFor<MatoPeliScreen>(30, old);
                Assert.Single(Screens());
            });
        }

        [Fact]
        public void LockedLevelStaysLockedBoughtMissionsUnlockTheNextWhichThenPlays()
        {
            Play(() =>
            {
                IGameState gameState = Service<IGameState>();
                GameOverUIScreen over = EndGame();
                // 1000 fruit is enough for the missions, so their price can be checked as 1000
                // minus price.
                OnGame(() => { gameState.SetCurrency(1000); return 0; });
                Tap(over, "LevelButton_Tapped");
                LevelUIScreen levels = WaitFor<LevelUIScreen>(5);
                UIContainer list = Field<UIContainer>(levels, "_levelContainer");
                // Levels count from 0, so the child at index 1 is level 1.
                UILevelButton second = (UILevelButton)list.GetChild(1);

                // Level 1 is locked: tapping it starts nothing.
                Tap(second, "LevelTitle_Tapped");
                // The level screen stays on top and the current level stays 0.
                Assert.Same(levels, TopScreen());
                Assert.Equal(0, OnGame(() => gameState.GetCurrentlyPlayingLevel()));

                // The level's missions are bought with fruit; the next level is then unlocked.
                IMissionManager missions = Service<IMissionManager>();
                int price = OnGame(() => missions.GetActiveMissionsPrice());
                UIMissionContainer missionContainer = Field<UIMissionContainer>(levels, "_missionContainer");
                // The container's purchase button opens a PurchaseUIScreen, and its own purchase
                // button confirms.
                Tap(missionContainer, "PurchaseButton_Tapped");
                Tap(Assert.IsType<PurchaseUIScreen>(TopScreen()), "PurchaseButton_Tapped");
                Assert.Equal(1000 - price, OnGame(() => gameState.GetCurrencyBalance()));
                Assert.True(OnGame(() => missions.IsAllActiveMissionsCompleted()));
                // The unlock raises the last unlocked level to 1 and puts level 1's first mission
                // in active slot 0.
                Tap(missionContainer, "UnlockButton_Tapped");
                Assert.Equal(1, OnGame(() => gameState.GetLastUnlockedLevel()));
                Assert.Equal(Service<ILevelManager>().GetLevel(1).Mission0Id, OnGame(() => missions.GetActiveMission(0).Id));

                // Once unlocked, the same tap starts a game on level 1.
                Tap(second, "LevelTitle_Tapped");
                MatoPeliScreen play = WaitFor<MatoPeliScreen>(30);
                Assert.Equal(1, OnGame(() => gameState.GetCurrentlyPlayingLevel()));
                Assert.Equal(1, Field<Level>(play, "_level").Id);
            });
        }
    }
}
