using AdManagement;
using Renlevan.Common.Localization;

namespace Renlevan.Tests
{
    /// <summary>
    /// The store, the settings, the top lists, the credits and the screens that open a new game, in
    /// the whole game as the host starts it, tapped through the buttons' own tap handlers.
    /// </summary>
    [Collection("GraphicsDevice")]
    public class ShopSettingsJobsTests : GameHarness
    {
        public ShopSettingsJobsTests()
        {
            ReturningPlayer();
        }

        static string Caption(UIGraphicLabelButton button)
        {
            return Field<UIText>(button, "_buttonGraphicLabel").Text;
        }

        T Setting<T>(string key, T defaultValue)
        {
            return OnGame(() => Settings.ReadSetting<T>(key, defaultValue));
        }

        static bool ProgressShown()
        {
            return typeof(PlatformSupport.ProgressDialog).GetField("_progressDialogInstance", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) != null;
        }

        [Fact]
        public void StoreSendsTheShortPlayerToFruitPacksThatStayUnpaidAndActivatesABoughtHead()
        {
            Play(() =>
            {
                IGameState gameState = Service<IGameState>();
                IStashManager stashManager = Service<IStashManager>();
                PurchaseManagement.IPurchaseManager store = Service<PurchaseManagement.IPurchaseManager>();
                GameScreen over = EndGame();
                OnGame(() => { gameState.SetCurrency(1999); return 0; });
                WaitUntil(() => OnGame(() => store.IsStoreAvailable()), 30);
                Tap(over, "StashButton_Tapped");
                GameScreen stash = WaitFor<StashUIScreen>(10);
                Tap(stash, "ExtrasButton_Tapped", TabButton(stash, 1));
                UIStashItem head = OnGame(() => ShownItem(stash, "renlevanhead"));

                // The head costs 2000: short of fruit, the fruit store opens and tells what is needed.
                Tap(head, "PurchaseButton_Tapped");
                GameScreen confirm = WaitFor<PurchaseUIScreen>(10);
                Tap(confirm, "PurchaseButton_Tapped");
                GameScreen fruitStore = WaitFor<StashUIScreen>(10, stash);
                Assert.Contains("2000", OnGame(() => ((UIText)Field<UIContainer>(fruitStore, "_itemContainer").GetChild(0)).Text));

                // The fruit packs come from the store; buying one and restoring end unpaid, with nothing given.
                UIStoreItem pack = OnGame(() => Field<Dictionary<string, UIStoreItem>>(fruitStore, "_storeItemList")["fruit_s"]);
                WaitUntil(() => OnGame(() => pack.IsActive && pack.StoreId != 0), 30);
                Tap(pack, "PurchaseButton_Tapped");
                WaitUntil(() => !ProgressShown(), 30);
                Tap(fruitStore, "RestoreButton_Tapped");
                WaitUntil(() => !ProgressShown(), 30);
                Assert.Equal(1999, OnGame(() => gameState.GetCurrencyBalance()));
                Assert.Equal(0, OnGame(() => stashManager.GetItemLevel("fruitmultiplier")));

                // With enough fruit the head is bought and becomes the active one; it is deactivated and
                // activated again.
                OnGame(() => { gameState.SetCurrency(3000); return 0; });
                Back(fruitStore);
                Back(WaitFor<PurchaseUIScreen>(10));
                WaitFor<StashUIScreen>(10);
                Tap(head, "PurchaseButton_Tapped");
                Tap(WaitFor<PurchaseUIScreen>(10, confirm), "PurchaseButton_Tapped");
                Assert.Equal(1000, OnGame(() => gameState.GetCurrencyBalance()));
                Func<string> activeHead = () => OnGame(() => stashManager.GetActiveItem("snakehead"));
                Assert.Equal("renlevanhead", activeHead());
                Tap(head, "DeactivateButton_Tapped");
                Assert.Null(activeHead());
                Tap(head, "ActivateButton_Tapped");
                Assert.Equal("renlevanhead", activeHead());
            });
        }

        [Fact]
        public void SettingsKeepTheChosenLanguageControlAndTypedPlayerName()
        {
            Play(() =>
            {
                GameScreen over = EndGame();
                Tap(over, "SettingsButton_Tapped");
                GameScreen settings = WaitFor<SettingsUIScreen>(10);

                // The language screen offers the automatic choice and the cultures that have texts.
                Tap(settings, "LanguageButton_Tapped");
                GameScreen languages = WaitFor<LanguageSettingsUIScreen>(10);
                UILanguageButton[] choices = Field<List<UIComponent>>(languages, "_rotationList").OfType<UILanguageButton>().ToArray();
                Assert.Equal(new[] { "auto", "en" }, choices.Select(choice => choice.CultureID));
                Tap(languages, "LanguageButton_Tapped", choices[1]);
                WaitFor<SettingsUIScreen>(10);
                Assert.Equal("en", Setting<string>("language", null));
                Assert.Equal("ENGLISH", OnGame(() => Caption(Field<UIGraphicLabelButton>(settings, "_languageButton"))));
                Assert.Equal(Localization.String_FriendsMe, OnGame(() => Field<UIText>(settings, "_socialTitle").Text));

                // A scheme chosen in the controls screen is saved with its divider, and labels the tile.
                Tap(settings, "ControlButton_Tapped");
                GameScreen controls = WaitFor<ControlSettingsUIScreen>(10);
                Tap(controls, "ControlSchemeButton_Tapped", Field<UIGraphicLabelButton>(controls, "_swipeControl"));
                Tap(controls, "PlusButton_Tapped");
                Assert.Equal(1, Setting<int>("controlscheme", -1));
                Assert.Equal(1, Setting<int>("controldivider", -1));
                Assert.Equal(4, Setting<int>("swipesensitivity", -1));
                Back(controls);
                WaitFor<SettingsUIScreen>(10);
                Assert.Equal(Localization.String_Swipe, OnGame(() => Caption(Field<UIGraphicLabelButton>(settings, "_controlButton"))));

                // The name typed in the keyboard dialog is kept, upper-case and at most 15 letters.
                Tap(settings, "SocialButton_Tapped");
                GameScreen me = WaitFor<SocialSettingsUIScreen>(10);
                OnGame(() => Call(me, "KbdNameResult", null, new KeyboardResult { KeyboardBuffer = "snake charmer of c" }));
                Assert.Equal("SNAKE CHARMER O", Setting<string>("playername", null));
                Back(me);
                WaitFor<SettingsUIScreen>(10);
                Tap(settings, "SocialButton_Tapped");
                Assert.Equal("SNAKE CHARMER O", OnGame(() => Field<UIText>(WaitFor<SocialSettingsUIScreen>(10), "_nameText").Text));
            });
        }

        [Fact]
        public void TopListsShowTheLocalScoresTheServersListAndAskForSignInForFriends()
        {
            string url = TestGameThread.FreeLocalUrl();
            Stubs.GameServer server = new Stubs.GameServer();
            server.Start(url);
            try
            {
                Environment.SetEnvironmentVariable("RENLEVAN_GAME_SERVER", url);
                Play(() =>
                {
                    ILeaderboardManager leaderboards = Service<ILeaderboardManager>();
                    GameScreen over = EndGame();
                    Tap(over, "LeaderboardButton_Tapped");
                    GameScreen top = WaitFor<LeaderboardUIScreen>(10);
                    Leaderboard local = OnGame(() => leaderboards.GetLeaderboard(LeaderboardCategory.Local));
                    Assert.True(local.ScoreList.Single().IsMyScore);

                    // The global list comes from the server, with this player's game in it.
                    WaitUntil(() => !OnGame(() => leaderboards.IsRequestOngoing(LeaderboardEventType.NewScoreAddedOk)), 30);
                    Tap(top, "GlobalButton_Tapped", TabButton(top, 1));
                    WaitUntil(() => OnGame(() => leaderboards.GetLeaderboard(LeaderboardCategory.Global)?.ScoreList?.Any(item => item.IsMyScore) == true), 30);

                    // Friends need a signed-in service: the list offers the sign-in, which opens the social settings.
                    Tap(top, "SocialButton_Tapped", TabButton(top, 2));
                    UIGraphicLabelButton login = OnGame(() => (UIGraphicLabelButton)Field<UIContainer>(top, "_listContainer").GetChild(0));
                    Assert.Equal(Localization.String_NotConnected, OnGame(() => Caption(login)));
                    Tap(top, "SocialServiceButton_Tapped", login);
                    WaitFor<SocialSettingsUIScreen>(10);
                });
            }
            finally
            {
                server.Stop();
                Environment.SetEnvironmentVariable("RENLEVAN_GAME_SERVER", null);
            }
        }

        [Fact]
        public void ANewDayPaysTheDailyRewardCreditsOpenAndTheInterstitialGivesUpWithoutAnAd()
        {
            Settings.WriteSetting<int>("lastrewardday", DateTime.Today.AddDays(-1).DayOfYear);
            Play(() =>
            {
                IGameState gameState = Service<IGameState>();
                int fruit = OnGame(() => gameState.GetCurrencyBalance());
                GameScreen reward = WaitFor<DailyRewardUIScreen>(30);
                WaitUntil(() => Setting<int>("lastrewardday", 0) == DateTime.Today.DayOfYear, 60);
                Assert.Equal(fruit + 20, OnGame(() => gameState.GetCurrencyBalance()));
                Tap(reward, "RewardButton_Tapped");

                // No store or Twitter app here: the credits' links fall back to their web pages, which the
                // browser opens, and the screen stays.
                GameScreen over = EndGame();
                Tap(over, "CreditsButton_Tapped");
                GameScreen credits = WaitFor<CreditsUIScreen>(10);
                Tap(credits, "RatingButton_Tapped");
                Tap(credits, "TwitterButton_Tapped");
                Assert.Same(credits, TopScreen());
                Back(credits);

                // With ads opted in, the next game opens on the interstitial, which gives up when no ad comes.
                OnGame(() => { Settings.WriteSetting<string>("expirytime_interstitialad", DateTime.Now.AddHours(1).ToString()); return 0; });
                GameScreen old = Screens()[0];
                Tap(WaitFor<GameOverUIScreen>(10), "PlayButton_Tapped");
                GameScreen interstitial = WaitFor<InterstitialAdUIScreen>(60);
                // Another service's ad coming ready is not this screen's ad.
                OnGame(() => { ((AdManager)Service<IAdManager>()).AdServiceCallback(null, new AdCallback(AdServiceID.GarriBex, AdType.Interstitial,
                    AdCallback.EventType.AdEvent, AdStatus.AdAvailable, null)); return 0; });
                WaitFor<MatoPeliScreen>(60, old);
                Assert.DoesNotContain(interstitial, Screens());
            });
        }
    }
}
