/*
 * Checks that the player's progress survives a new start: levels, missions, fruit balance, a
 * paused run and stash contents. These are written through GameState, MissionManager and
 * StashManager, then read back by fresh instances, often after Restart swaps in a new activity so
 * the preferences are read again. Saved files are edited in isolated storage to show that altered
 * data is rejected. Both test classes join the "Progress" collection, which never runs in
 * parallel. StashScreenTests builds a small game with the services the stash screen uses and
 * advances it one frame per tap.
 */
using AdManagement;
using PurchaseManagement;

namespace Renlevan.Tests
{
    /// <summary>
    /// These tests set the process-wide GlobalData and create a Game (a window: run under Xvfb),
    /// so they run alone, after the other collections.
    /// </summary>
    [CollectionDefinition("Progress", DisableParallelization = true)]
    public class ProgressCollection { }

    /// <summary>
    /// The player's progress as RenlevanGameTemplate joins it: LevelManager, MissionManager(3) and
    /// GameState as services of the game, settings in the host's shared preferences (a temporary
    /// folder) and the saved files in isolated storage.
    /// </summary>
    [Collection("Progress")]
    public class ProgressTests : HostTest
    {
        /// <summary>
        /// Collects every MissionEvent the managers raise through SetClientEvent, in order, so
        /// tests can check which missions completed and in what sequence.
        /// </summary>
        readonly List<MissionEvent> _missionEvents = new List<MissionEvent>();
        Game _game;

        /// <summary>
        /// The Game is disposed before the host's own cleanup. It stays null in tests that never
        /// create one.
        /// </summary>
        public override void Dispose()
        {
            _game?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// A new start of the app: the activity reads the preferences again from their file.
        /// </summary>
        static void Restart()
        {
            // Preferences already written stay in their file, so only what was saved is seen
            // afterwards.
            GlobalData.Context = new AndroidGameActivity();
        }

        /// <summary>
        /// The missions as RenlevanGameTemplate.Initialize sets them up: the saved state, else
        /// the missions of the last unlocked level.
        /// </summary>
        MissionManager StartMissions(LevelManager levels, GameState gameState)
        {
            // InitMissions has to come before Deserialize. The client event is set before any
            // action, so every completion is recorded.
            MissionManager missions = new MissionManager(3);
            missions.InitMissions();
            missions.SetClientEvent((sender, e) => _missionEvents.Add(e));
            missions.Deserialize();
            // A restored save that already holds three active missions is kept. Otherwise, as on a
            // first start, the last unlocked level's three missions are activated: level 0 gives
            // 11, 12 and 13.
            if (missions.GetCurrentActiveMissions() < 3)
            {
                Level level = levels.GetLevel(gameState.GetLastUnlockedLevel());
                missions.ActivateMission(level.Mission0Id);
                missions.ActivateMission(level.Mission1Id);
                missions.ActivateMission(level.Mission2Id);
            }
            return missions;
        }

        static LevelManager StartLevels()
        {
            LevelManager levels = new LevelManager();
            // InitLevels fills the manager before GetLevel is used.
            levels.InitLevels();
            return levels;
        }

        /// <summary>
        /// GameState finds the level of the active missions through the game's services.
        /// </summary>
        Game GameWith(LevelManager levels, MissionManager missions)
        {
            // Both managers are registered under their interface types so MissionsBelongToLevel
            // can find them. The game is kept in _game for Dispose.
            _game = new Game();
            _game.Services.AddService(typeof(ILevelManager), levels);
            _game.Services.AddService(typeof(IMissionManager), missions);
            return _game;
        }

        /// <summary>Someone edits a saved file by hand.</summary>
        static void AlterSavedFile(string file, string text, string replacement)
        {
            // The whole file is read and its reader closed first. It is then reopened with
            // FileMode.Create, which truncates it, and written with the replacement. If the text
            // is absent, the file is written back unchanged.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string xml;
                using (StreamReader reader = new StreamReader(store.OpenFile(file, FileMode.Open)))
                {
                    xml = reader.ReadToEnd();
                }
                using (StreamWriter writer = new StreamWriter(store.OpenFile(file, FileMode.Create)))
                {
                    writer.Write(xml.Replace(text, replacement));
                }
            }
        }

        static void Repeat(MissionManager missions, Mission.Action action, int times)
        {
            // Uses the single-action overload once per repetition. A times of zero or less does
            // nothing.
            for (int i = 0; i < times; i++) { missions.ActionDone(action); }
        }

        // ---------------------------------------------------------------------------------------
        // Missions and levels
        // ---------------------------------------------------------------------------------------

        [Fact]
        public void CompletingTheLevelMissionsUnlocksTheNextLevel()
        {
            LevelManager levels = StartLevels();
            GameState gameState = new GameState();
            MissionManager missions = StartMissions(levels, gameState);
            Game game = GameWith(levels, missions);

            // Level 0: 25 fruit, 3 crashes, 500 squares.
            Assert.Equal(new[] { 11, 12, 13 }, Enumerable.Range(0, 3).Select(i => missions.GetActiveMission(i).Id));
            // The active missions 11, 12 and 13 are recognised as level 0's.
            Assert.Equal(0, gameState.MissionsBelongToLevel(game));

            // 24 fruit leaves the fruit mission one short while the crash and squares missions
            // complete, so one mission is left uncompleted.
            missions.ActionDone(Mission.Action.FruitCollected, 24);
            Repeat(missions, Mission.Action.Crashed, 3);
            Repeat(missions, Mission.Action.SquaresMoved, 500);
            Assert.False(missions.IsAllActiveMissionsCompleted());
            Assert.Equal(1, missions.GetUncompletedMissionCount());

            // The 25th fruit completes the last one. The events come in completion order, crashes
            // (12) and squares (13) before fruit (11), and the price of all-completed missions is
            // 0.
            missions.ActionDone(Mission.Action.FruitCollected);
            Assert.True(missions.IsAllActiveMissionsCompleted());
            Assert.Equal(new[] { 12, 13, 11 }, _missionEvents.Select(e => e.Id));
            Assert.Equal(0, missions.GetActiveMissionsPrice());
            // A completed mission counts no more.
            missions.ActionDone(Mission.Action.Crashed);
            // The crash counter stays at 3 after a fourth crash.
            Assert.Equal(3, missions.GetActiveMission(1).CurrentCounters[Mission.Action.Crashed]);

            // LevelUIScreen's Unlock: the level after the current one, then that level's missions.
            Assert.True(gameState.UnlockLevel(1));
            Assert.True(gameState.IsLevelUnlocked(1));
            Assert.False(gameState.IsLevelUnlocked(2));
            missions.DeactivateAllMissions();
            Level level1 = levels.GetLevel(gameState.GetLastUnlockedLevel());
            missions.ActivateMission(level1.Mission0Id);
            missions.ActivateMission(level1.Mission1Id);
            missions.ActivateMission(level1.Mission2Id);
            Assert.Equal(1, gameState.MissionsBelongToLevel(game));
            Assert.False(missions.IsAnyActiveMissionCompleted());
        }

        [Fact]
        public void LevelsUnlockOneAtATimeAndStayUnlocked()
        {
            // UnlockLevel succeeds only for the level right after the last unlocked one. From 0,
            // unlocking 2 or 0 fails, 1 succeeds, a second 1 fails, and then 2 succeeds.
            GameState gameState = new GameState();

            Assert.False(gameState.UnlockLevel(2));
            Assert.False(gameState.UnlockLevel(0));
            Assert.True(gameState.UnlockLevel(1));
            Assert.False(gameState.UnlockLevel(1));
            Assert.True(gameState.UnlockLevel(2));

            // After a restart the last unlocked level is 2, and earlier levels count as unlocked
            // too.
            Restart();
            GameState next = new GameState();
            Assert.Equal(2, next.GetLastUnlockedLevel());
            Assert.True(next.IsLevelUnlocked(0));
            Assert.False(next.IsLevelUnlocked(3));
        }

        [Fact]
        public void AMissionWithARestrictionCompletesOnlyInsideItsWindowInOneGame()
        {
            // Mission 32: crash after more than 400 and less than 600 squares, in one game.
            MissionManager missions = new MissionManager(3);
            missions.InitMissions();
            missions.SetClientEvent((sender, e) => _missionEvents.Add(e));
            // Mission 32 alone is active, so any event recorded must come from it.
            Mission mission = missions.ActivateMission(32);

            // 300 squares is below the window, so the crash does not complete it.
            Repeat(missions, Mission.Action.SquaresMoved, 300);
            missions.ActionDone(Mission.Action.Crashed);
            Assert.False(mission.IsCompleted);

            // The next game starts counting from zero.
            missions.ActionDone(Mission.Action.GamesFinished);
            // After GamesFinished the square count starts again, and 650 is above the window.
            Repeat(missions, Mission.Action.SquaresMoved, 650);
            missions.ActionDone(Mission.Action.Crashed);
            Assert.False(mission.IsCompleted);

            missions.ActionDone(Mission.Action.GamesFinished);
            // 450 squares lies inside the window, so this crash completes it. It is the only event
            // raised.
            Repeat(missions, Mission.Action.SquaresMoved, 450);
            missions.ActionDone(Mission.Action.Crashed);
            Assert.True(mission.IsCompleted);
            Assert.Equal(32, Assert.Single(_missionEvents).Id);
        }

        [Fact]
        public void OnceTheLastLevelIsUnlockedThreeDifferentRewardMissionsAreGiven()
        {
            LevelManager levels = StartLevels();
            MissionManager missions = new MissionManager(3);
            missions.InitMissions();
            // Mission 11 is active beforehand, to show that ActivateRewardMissions replaces it.
            missions.ActivateMission(11);

            missions.ActivateRewardMissions();

            // Three missions are active, all of Reward difficulty and with three different ids.
            // Mission 11 is still known to the manager but has no active slot (-1).
            List<Mission> active = Enumerable.Range(0, 3).Select(i => missions.GetActiveMission(i)).ToList();
            Assert.Equal(3, missions.GetCurrentActiveMissions());
            Assert.All(active, m => Assert.Equal(Mission.Difficulty.Reward, m.DifficultyLevel));
            Assert.Equal(3, active.Select(m => m.Id).Distinct().Count());
            Assert.NotNull(missions.GetMission(11));
            Assert.Equal(-1, missions.GetActiveMissionIndex(11));
        }

        // ---------------------------------------------------------------------------------------
        // Saved and read back
        // ---------------------------------------------------------------------------------------

        [Fact]
        public void FruitBalanceIsKeptAcrossRunsAndAnAlteredBalanceIsNotTrusted()
        {
            GameState gameState = new GameState();
            // The first run starts with 100 fruit.
            Assert.Equal(100, gameState.GetCurrencyBalance());
            // Deposit and withdraw return the new balance: 100 + 250 = 350, then 350 - 50 = 300.
            Assert.Equal(350, gameState.DepositCurrency(250));
            Assert.Equal(300, gameState.WithdrawCurrency(50));

            Restart();
            Assert.Equal(300, new GameState().GetCurrencyBalance());

            // The stored text is the balance, a dash and a check part. Putting 99999 in front of
            // the old check makes the pair disagree, and the balance is then read as 0.
            string stored = Settings.ReadSetting<string>("currency", null);
            Settings.WriteSetting<string>("currency", "99999" + stored.Substring(stored.IndexOf('-')));
            Restart();
            Assert.Equal(0, new GameState().GetCurrencyBalance());

            // An older version kept the balance as a plain int: it is taken over and stored checked.
            Settings.RemoveSetting<string>("currency");
            // A plain int balance is accepted as it is and stored again as text starting with
            // "555-".
            Settings.WriteSetting<int>("currency", 555);
            Restart();
            Assert.Equal(555, new GameState().GetCurrencyBalance());
            Assert.StartsWith("555-", Settings.ReadSetting<string>("currency", null));
        }

        [Fact]
        public void PausedRunIsRestoredOnceAndAnAlteredOneIsRejected()
        {
            GameState gameState = new GameState();
            // The data object is edited in place before Serialize, so the saved run holds these
            // values.
            SerializeData run = gameState.GetGameStateData();
            run.GameFruitCollected = 42;
            run.GamePointsCollected = 1234;
            run.SnakeTargetLength = 7;
            run.FruitPositionList = new List<Point> { new Point(3, 4), new Point(5, 6) };
            Assert.True(gameState.Serialize());

            GameState next = new GameState();
            // A new GameState reads the run back once. A further read finds nothing, so the saved
            // run is removed when read.
            Assert.True(next.Deserialize());
            Assert.Equal(42, next.GetGameStateData().GameFruitCollected);
            Assert.Equal(1234, next.GetGameStateData().GamePointsCollected);
            Assert.Equal(new Point(5, 6), next.GetGameStateData().FruitPositionList[1]);
            // The saved run is gone once read.
            Assert.False(new GameState().Deserialize());

            Assert.True(gameState.Serialize());
            // The search text includes the closing tag's "<", so only the value 42 is matched. The
            // edited file is then rejected.
            AlterSavedFile("gamestate.xml", "<GameFruitCollected>42<", "<GameFruitCollected>4200<");
            Assert.False(new GameState().Deserialize());
        }

        [Fact]
        public void MissionProgressIsSavedAndReadBackOnTheNextStart()
        {
            LevelManager levels = StartLevels();
            GameState gameState = new GameState();
            MissionManager missions = StartMissions(levels, gameState);
            // 25 fruit completes mission 11, and two crashes leave mission 12 one short of its
            // three.
            missions.ActionDone(Mission.Action.FruitCollected, 25);
            Repeat(missions, Mission.Action.Crashed, 2);
            missions.Serialize();

            // Events are cleared so only completions after the restart count. The restored save
            // holds three active missions, so StartMissions adds none.
            _missionEvents.Clear();
            MissionManager next = StartMissions(levels, gameState);
            Assert.Equal(new[] { 11, 12, 13 }, Enumerable.Range(0, 3).Select(i => next.GetActiveMission(i).Id));
            Assert.True(next.GetActiveMission(0).IsCompleted);
            Assert.False(next.GetActiveMission(1).IsCompleted);
            Assert.Equal(2, next.GetActiveMission(1).CurrentCounters[Mission.Action.Crashed]);

            // The count goes on from where it was saved.
            next.ActionDone(Mission.Action.Crashed);
            // One more crash completes mission 12 from its saved count of 2. It is the only event
            // raised.
            Assert.True(next.GetActiveMission(1).IsCompleted);
            Assert.Equal(12, Assert.Single(_missionEvents).Id);
        }

        [Fact]
        public void StashLevelsAndActiveItemsAreReadBackAndAnAlteredFileIsDiscarded()
        {
            StashManager stash = new StashManager();
            // A new stash starts every item at level 0, and the fruit magnet has a maximum level
            // of 5.
            Assert.Equal(0, stash.GetItemLevel("fruitmagnet"));
            Assert.Equal(5, stash.GetItemMaxLevel("fruitmagnet"));
            stash.SetItemLevel("fruitmagnet", 2);
            stash.SetItemLevel("scoremultiplier", 1);
            stash.SetActiveItem("snakehead", "cathead");

            // A fresh StashManager reads back the levels and the active head.
            StashManager next = new StashManager();
            Assert.Equal(2, next.GetItemLevel("fruitmagnet"));
            Assert.Equal(1, next.GetItemLevel("scoremultiplier"));
            Assert.Equal("cathead", next.GetActiveItem("snakehead"));

            // Raising a saved level by editing the file makes the whole file discarded: levels
            // return to 0 and no head is active.
            AlterSavedFile("stash_settings", "fruitmagnet#2", "fruitmagnet#5");
            StashManager altered = new StashManager();
            Assert.Equal(0, altered.GetItemLevel("fruitmagnet"));
            Assert.Null(altered.GetActiveItem("snakehead"));
        }
    }

    /// <summary>
    /// Buying from the stash as the player does it: the stash screen, its purchase dialog and the
    /// fruit store, with the services RenlevanGameTemplate gives them (a real window: run under
    /// Xvfb). The player's taps are the buttons' own tap handlers.
    /// </summary>
    [Collection("Progress")]
    public class StashScreenTests : HostTest
    {
        class StashGame : TestGame
        {
            /// <summary>
            /// Public so tests can assert on the game state, the stash and the screens after each
            /// frame.
            /// </summary>
            public GameState GameState;
            public StashManager Stash;
            public ScreenManager Screens;
            readonly int _fruit;

            public StashGame(int fruit)
            {
                _fruit = fruit;
            }

            /// <summary>
            /// GlobalData's game and camera are set first, then each service is registered. The
            /// balance is forced to the test's fruit after GameState is built, whatever was saved.
            /// base.Initialize comes last so the components already added are initialized with the
            /// game.
            /// </summary>
            protected override void Initialize()
            {
                GlobalData.RenlevanGame = this;
                GlobalData.Camera = new Camera2D(GraphicsDevice.Viewport, new Vector2(Constants.nativeViewWidth, Constants.nativeViewHeight));

                AudioPolicy audioPolicy = new AudioPolicy(this);
                Components.Add(audioPolicy);
                Services.AddService(typeof(IAudioPolicy), audioPolicy);
                Stash = new StashManager();
                Services.AddService(typeof(IStashManager), Stash);
                GameState = new GameState();
                GameState.SetCurrency(_fruit);
                Services.AddService(typeof(IGameState), GameState);
                SensorManager sensorManager = new SensorManager(this);
                Services.AddService(typeof(ISensorManager), sensorManager);
                Components.Add(sensorManager);
                Screens = new ScreenManager(this);
                Components.Add(Screens);
                Services.AddService(typeof(IPurchaseManager), new PurchaseManager());
                Services.AddService(typeof(IAdManager), new AdManager(this, GlobalData.Context, GlobalData.Layout));

                base.Initialize();
            }
        }

        StashGame _game;

        public override void Dispose()
        {
            _game?.Dispose();
            base.Dispose();
        }

        GameScreen OpenStash(int fruit)
        {
            // The first frame runs Initialize, so Screens exists before the stash screen is added.
            // The second frame lets the stash screen take part.
            _game = new StashGame(fruit);
            _game.RunOneFrame();
            GameScreen stash = new StashUIScreen(null, 0);
            _game.Screens.AddScreen(stash, PlayerIndex.One);
            _game.RunOneFrame();
            return stash;
        }

        /// <summary>
        /// The player taps a button whose tap handler is the named method of target.
        /// </summary>
        void Tap(object target, string handler, object sender = null)
        {
            // The handler receives the sender, which is the target unless one is given, and null
            // as its event arguments. A frame then runs so any screen the handler adds is on the
            // stack.
            Call(target, handler, sender ?? target, null);
            _game.RunOneFrame();
        }

        GameScreen TopScreen()
        {
            // The last screen in the manager's list is the one on top.
            return _game.Screens.GetScreens().Last();
        }

        [Fact]
        public void UpgradingABoosterAndBuyingAnExtraTakeTheirPriceInFruit()
        {
            // 2000 fruit covers both purchases below: 2000 - 500 = 1500, then 1500 - 1000 = 500.
            // After the upgrade, the magnet's next level is priced at 1000.
            GameScreen stash = OpenStash(2000);

            // Fruit magnet, level 0 to 1: 500 fruit.
            Tap(ShownItem(stash, "fruitmagnet"), "UpgradeButton_Tapped");
            PurchaseUIScreen confirm = Assert.IsType<PurchaseUIScreen>(TopScreen());
            Tap(confirm, "PurchaseButton_Tapped");
            Assert.Equal(1500, _game.GameState.GetCurrencyBalance());
            Assert.Equal(1, _game.Stash.GetItemLevel("fruitmagnet"));
            Assert.Equal(1000, ShownItem(stash, "fruitmagnet").GetPurchasePrice());

            // An extra is bought once and becomes the active choice of its group.
            Tap(stash, "ExtrasButton_Tapped", TabButton(stash, 1));
            // Red head: 1000 fruit.
            Tap(ShownItem(stash, "redhead"), "PurchaseButton_Tapped");
            // The bought head is recorded at level 1 and becomes the active snake head.
            Tap(Assert.IsType<PurchaseUIScreen>(TopScreen()), "PurchaseButton_Tapped");
            Assert.Equal(500, _game.GameState.GetCurrencyBalance());
            Assert.Equal(1, _game.Stash.GetItemLevel("redhead"));
            Assert.Equal("redhead", _game.Stash.GetActiveItem("snakehead"));
        }

        [Fact]
        public void WithoutEnoughFruitNothingIsTakenAndTheFruitStoreOpens()
        {
            // 499 fruit is one short of the 500 the first magnet level costs.
            GameScreen stash = OpenStash(499);

            Tap(ShownItem(stash, "fruitmagnet"), "UpgradeButton_Tapped");
            Tap(Assert.IsType<PurchaseUIScreen>(TopScreen()), "PurchaseButton_Tapped");

            // The balance and the magnet's level are unchanged. The screen on top is a second
            // StashUIScreen, not the first, and its _missingFruit is 500.
            Assert.Equal(499, _game.GameState.GetCurrencyBalance());
            Assert.Equal(0, _game.Stash.GetItemLevel("fruitmagnet"));
            GameScreen store = TopScreen();
            Assert.IsType<StashUIScreen>(store);
            Assert.NotSame(stash, store);
            Assert.Equal(500, Field<int>(store, "_missingFruit"));
        }
    }
}
