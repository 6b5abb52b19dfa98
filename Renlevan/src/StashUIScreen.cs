/*
 * Runs the in-game store overlay. Normally it lists stash items by department (boosters and
 * extras), which the player buys, upgrades or toggles active with fruit currency. When opened with
 * a positive missing-fruit amount, it skips the department buttons and goes straight to the fruit
 * store. There, fruit comes from in-app purchases or from ads whose cooldowns are saved in
 * settings. Activate resolves the game-state, stash, purchase and ad services and registers the
 * two callbacks that Unload clears. Stash purchases go from a tap to a PurchaseUIScreen, back
 * through MenuExit, then to PurchaseStashItem, while store and ad results arrive asynchronously in
 * PurchaseManagerCallback and AdManagerCallback, which update the shared _stash balance and
 * _storeItemList entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
using PlatformSupport;
using Renlevan.Common.Localization;

using AdManagement;
using PurchaseManagement;

namespace Renlevan
{
    /// <summary>
    /// A phone UI screen that acts as both the stash (boosters and extras) and the fruit store,
    /// depending on the missing-fruit value it was created with.
    /// </summary>
    class StashUIScreen : PhoneUIScreen
    {
        #region Fields

        private IGameState _gameState;
        /// <summary>
        /// Cached fruit balance, replaced by the return value of GetCurrencyBalance,
        /// WithdrawCurrency or DepositCurrency after each change.
        /// </summary>
        private int _stash;
        private IStashManager _stashManager;
        private UIContainer _itemContainer;
        /// <summary>
        /// Department button whose label is highlighted; it is only assigned when the department
        /// buttons exist, that is when no fruit is missing.
        /// </summary>
        private UIGraphicLabelButton _currentDepartmentButton;

        /// <summary>
        /// The single stash item currently unfolded, or null when all are collapsed; ToggleFold
        /// collapses it before unfolding another.
        /// </summary>
        private UIStashItem _currentExpandedItem;
        /// <summary>
        /// Item and action waiting for confirmation, set when an Upgrade or Purchase is tapped and
        /// read by PurchaseStashItem after the confirmation screen returns.
        /// </summary>
        private UIStashItem _purchaseStashItem;
        private UIStashItem.EventType _purchaseStashType = UIStashItem.EventType.Purchase;
        /// <summary>
        /// Store rows keyed by product id, plus "ad_video" and "ad_interstitial"; it keeps rows
        /// alive across redraws of the fruit view, so they are re-added rather than rebuilt.
        /// </summary>
        private Dictionary<string, UIStoreItem> _storeItemList;

        // IAP
        private IPurchaseManager _purchaseManager;
        private IAdManager _adManager;

        // sound effects
        private int _upgradeSound;

        /// <summary>
        /// Fruit the player lacks; a positive value opens the screen in store-only mode and closes
        /// it once the balance rises above this amount.
        /// </summary>
        private int _missingFruit;
        /// <summary>
        /// Fruit earned by an ad but not yet deposited; AdClosed sets it, and AdResumed pays it out
        /// through GiveFruit, which resets it to zero.
        /// </summary>
        private int _adFruitToGive;

        // ads
        private static int _videoAdReward = 100;
        private static int _interstitialAdReward = 100;
        private UIStoreItem _videoAdItem;
        /// <summary>
        /// Cooldown in minutes after a video ad before it can be watched again.
        /// </summary>
        private static double _videoAdMinutes = 59.98;
        /// <summary>
        /// Time after which the video ad becomes available again; starting at now means available
        /// until a saved expiry is loaded.
        /// </summary>
        private DateTime _videoAdExpiryTime = DateTime.Now;
        private string _videoAdDescriptionString = Localization.String_WatchVideo;

        private UIStoreItem _interstitialAdItem;
        /// <summary>
        /// Cooldown in minutes after the interstitial item is used.
        /// </summary>
        private static double _interstitialAdMinutes = 59.98;
        private DateTime _interstitialAdExpiryTime = DateTime.Now;
        private string _interstitialAdDescriptionString = Localization.String_EnableAdsForOneHour;

        #endregion

        #region Constructor & Initialization

        /// <summary>
        /// Only stores the arguments; all services and UI are set up in Activate.
        /// </summary>
        public StashUIScreen(EventHandler<MenuEvent> clientEvent, int missingFruit)
            : base(clientEvent)
        {
            _missingFruit = missingFruit;
            _storeItemList = new Dictionary<string, UIStoreItem>();
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            // A preserved instance keeps its built UI and registered callbacks, so setup runs only
            // on a fresh activation.
            if (!instancePreserved)
            {
                // get a reference to the GameState StateManager
                Game game = GlobalData.RenlevanGame;

                _gameState = (IGameState)game.Services.GetService(typeof(IGameState));
                _stashManager = (IStashManager)game.Services.GetService(typeof(IStashManager));
                _stash = _gameState.GetCurrencyBalance();
                _purchaseManager = (IPurchaseManager)game.Services.GetService(typeof(IPurchaseManager));
                // These callbacks stay registered while the screen lives and are set back to null
                // in Unload.
                _purchaseManager.SetupClientEvent(PurchaseManagerCallback);
                _adManager = (IAdManager)game.Services.GetService(typeof(IAdManager));
                _adManager.SetClientCallback(AdManagerCallback);

                // cache the sound effects
                _upgradeSound = _audioPolicy.LoadSound("upgrade", false);

                Vector2 size = new Vector2(432.0f, 568.0f);
                // In store-only mode there is no department button row, so the panel is shorter:
                // 432 by 432 instead of 432 by 568.
                if (_missingFruit > 0)
                {
                    size = new Vector2(432.0f, 432.0f);
                }
                UIContainer topContainer = new UIContainer(_contentManager);
                topContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                topContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                topContainer.SetLayout(size, FlowRule.NoFlow);
                topContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                topContainer.DrawRaster = true;
                _UIRoot.AddChild(topContainer);

                if (_missingFruit > 0)
                {
                    SetTitle(Localization.String_NotEnoughFruitTitle, Color.Teal, topContainer);
                }
                else
                {
                    SetTitle(Localization.String_FruitStore, Color.Teal, topContainer);
                }

                // Department buttons appear only in normal mode; the boosters, extras and fruit
                // buttons sit left, center and right on the top edge.
                if (_missingFruit <= 0)
                {
                    // Boosters department button
                    UIGraphicLabelButton boostersButton = new UIGraphicLabelButton(_contentManager, Localization.String_Boosters,
                        ScreenManager.Font, "boosters_ui", 1.5f);
                    boostersButton.SetHAlign(HAlignRule.LeftInContainer, topContainer);
                    boostersButton.SetVAlign(VAlignRule.TopInContainer, topContainer);
                    boostersButton.SetClientEvent(BoostersButton_Tapped);
                    boostersButton.AddTo(topContainer);
                    // Boosters starts highlighted to match the ShowStashItems(Boosters) call
                    // below.
                    _currentDepartmentButton = boostersButton;
                    _currentDepartmentButton.SetLabelColor(Color.DarkTurquoise);
                    _rotationList.Add(boostersButton);

                    // Extras department button
                    UIGraphicLabelButton extrasButton = new UIGraphicLabelButton(_contentManager, Localization.String_Extras,
                        ScreenManager.Font, "extras_ui", 1.5f);
                    extrasButton.SetHAlign(HAlignRule.CenterInContainer, topContainer);
                    extrasButton.SetVAlign(VAlignRule.TopInContainer, topContainer);
                    extrasButton.SetClientEvent(ExtrasButton_Tapped);
                    extrasButton.AddTo(topContainer);
                    _rotationList.Add(extrasButton);

                    // Fruit purchase button
                    UIGraphicLabelButton fruitButton = new UIGraphicLabelButton(_contentManager, Localization.String_Fruit,
                        ScreenManager.Font, "fruit_ui", 2.0f);
                    fruitButton.SetHAlign(HAlignRule.RightInContainer, topContainer);
                    fruitButton.SetVAlign(VAlignRule.TopInContainer, topContainer);
                    fruitButton.SetClientEvent(FruitButton_Tapped);
                    fruitButton.AddTo(topContainer);
                    _rotationList.Add(fruitButton);
                }

                // A scrollable vertical list anchored to the bottom of the panel, below the
                // department buttons; every department and the fruit store fill this same
                // container.
                _itemContainer = new UIContainer(_contentManager);
                _itemContainer.SetLayout(new Vector2(400, 400), FlowRule.VerticalListFlow);
                _itemContainer.SetHAlign(HAlignRule.CenterInContainer, topContainer);
                _itemContainer.SetVAlign(VAlignRule.BottomInContainer, topContainer);
                _itemContainer.SetDefaultSpacing(new Vector2(16, 8), new Vector2(8, 8));
                _itemContainer.VerticalScrollAllowed = true;
                _itemContainer.BackgroundColor = Color.Black;
                _itemContainer.DrawRecessEdge = true;
                _itemContainer.AddTo(topContainer);
                _rotationList.Add(_itemContainer);

                // The first view matches the mode: boosters in normal mode, the fruit store when
                // fruit is missing.
                if (_missingFruit <= 0)
                {
                    ShowStashItems(StashDepartment.Boosters);
                }
                else
                {
                    // show fruit items
                    ShowStoreItems();
                }
            }
        }

        public override void Unload()
        {
            // Both managers are only assigned in a fresh Activate, hence the null checks; clearing
            // the callbacks leaves the managers holding no handler of this screen.
            if (_purchaseManager != null)
            {
                _purchaseManager.SetupClientEvent(null);
            }

            if (_adManager != null)
            {
                _adManager.SetClientCallback(null);
            }
            
            base.Unload();
        }

        #endregion

        /// <summary>
        /// Clears the list and rebuilds one row per stash item of the department, with its current
        /// level from the stash manager. The running index given to each row is what GetIndex later
        /// returns, so fold relayouts start from the row after it.
        /// </summary>
        private void ShowStashItems(StashDepartment department)
        {
            _itemContainer.RemoveAllChildren(false);

            // get the stash items of the current department
            List<StashItem> stashItemList = null;
            {
                stashItemList = _stashManager.GetStashItemList(department);
            }

            // An empty department shows a single "no items" text and stops there.
            if (stashItemList.Count == 0)
            {
                UIText text = new UIText(_contentManager, Localization.String_NoItems, ScreenManager.Font,
                    Color.White);
                text.SetHAlign(HAlignRule.CenterInContainer, _itemContainer);
                text.Scale = new Vector2(1.5f);
                _itemContainer.AddChild(text);
                return;
            }

            int index = 0;
            foreach (var stashItem in stashItemList)
            {
                int level = _stashManager.GetItemLevel(stashItem.Id);

                UIStashItem uiStashItem = new UIStashItem(_contentManager, stashItem.Title, stashItem.GraphicName,
                    stashItem.GeneralDescription, stashItem.GetUpgradeList(), stashItem.UpgradePrice, ScreenManager.Font,
                    level, stashItem.MaxLevel, stashItem.Id, stashItem.SettingId, index++);
                uiStashItem.SetClientEvent(StashPurchaseItem_Tapped);

                uiStashItem.SetHAlign(HAlignRule.CenterInContainer, _itemContainer);
                _itemContainer.AddChild(uiStashItem);
            }
        }

        #region UI Screen interface

        /// <summary>
        /// Sends Cancel to the client before exiting; GiveFruit and a successful purchase also call
        /// this to close the store automatically.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();
            SendClientEvent(MenuEvent.MenuItem.Cancel);
            ExitScreen();
        }

        /// <summary>
        /// Every frame, each ad row that is disabled either shows its remaining cooldown or, once
        /// the expiry has passed, is reset to its free, enabled state. Both rows are null until the
        /// fruit store has been shown.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            DateTime now = DateTime.Now;
            
            // handle video ad item
            {
                if (_videoAdItem != null)
                {
                    // Rows that are already enabled are skipped, so an available ad is not
                    // rewritten each frame.
                    if (!_videoAdItem.IsActive)
                    {
                        if (_videoAdExpiryTime.CompareTo(now) > 0)
                        {
                           // Only Minutes and Seconds are shown, which fits the under-one-hour
                           // cooldown: expiry 12:30:00 and now 12:05:15 give a span of 24 min 45
                           // s, shown as 24 and 45.
                           TimeSpan span = _videoAdExpiryTime - now;
                           _videoAdItem.SetDescription(String.Format(Localization.String_AdsAvailableAfterNN, span.Minutes, span.Seconds), ScreenManager.Font, Color.White);
                        }
                        else
                        {
                            _videoAdItem.SetDescription(_videoAdDescriptionString, ScreenManager.Font, Color.White);
                            _videoAdItem.SetPrice(Localization.String_Free, null, ScreenManager.Font, Color.White, Color.LightGreen);
                            _videoAdItem.SetActive(true);
                        }
                    }
                }
            }

            // handle interstitial ad item
            {
                if (_interstitialAdItem != null)
                {
                    if (!_interstitialAdItem.IsActive)
                    {
                        if (_interstitialAdExpiryTime.CompareTo(now) > 0)
                        {
                            TimeSpan span = _interstitialAdExpiryTime - now;
                            _interstitialAdItem.SetDescription(String.Format(Localization.String_AdsAvailableAfterNN, span.Minutes, span.Seconds), ScreenManager.Font, Color.White);
                        }
                        else
                        {
                            _interstitialAdItem.SetDescription(_interstitialAdDescriptionString, ScreenManager.Font, Color.White);
                            _interstitialAdItem.SetPrice(Localization.String_Free, null, ScreenManager.Font, Color.White, Color.LightGreen);
                            _interstitialAdItem.SetActive(true);
                        }
                    }
                }
            }
        }

        #endregion

        #region UI call backs

        /// <summary>
        /// Each of the three department handlers moves the highlight from the previous button to
        /// the tapped one, then refills the list.
        /// </summary>
        private void BoostersButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            UIGraphicLabelButton button = (UIGraphicLabelButton)sender;

            // reset label color of currently highlighted label button
            _currentDepartmentButton.SetLabelColor(Color.White);

            _currentDepartmentButton = button;

            _currentDepartmentButton.SetLabelColor(Color.DarkTurquoise);

            // change the department
            ShowStashItems(StashDepartment.Boosters);
        }

        private void ExtrasButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            UIGraphicLabelButton button = (UIGraphicLabelButton)sender;

            // reset label color of currently highlighted label button
            _currentDepartmentButton.SetLabelColor(Color.White);

            _currentDepartmentButton = button;

            _currentDepartmentButton.SetLabelColor(Color.DarkTurquoise);

            // change the department
            ShowStashItems(StashDepartment.Extras);
        }

        private void FruitButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            UIGraphicLabelButton button = (UIGraphicLabelButton)sender;

            // reset label color of currently highlighted label button
            _currentDepartmentButton.SetLabelColor(Color.White);

            _currentDepartmentButton = button;

            _currentDepartmentButton.SetLabelColor(Color.DarkTurquoise);

            // show fruit items
            ShowStoreItems();
        }

        /// <summary>
        /// Dispatches on the action the tapped row reports. Upgrade and Purchase only remember the
        /// row and action, then open a confirmation screen whose result comes back to MenuExit; no
        /// fruit is spent here. Activate and Deactivate change the row's item group at once, with
        /// no cost.
        /// </summary>
        private void StashPurchaseItem_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            UIStashItem stashItem = (UIStashItem)sender;
            UIStashItem.EventType eventType = stashItem.GetEventType();

            switch (eventType)
            {
                case UIStashItem.EventType.Upgrade:
                    {
                        _purchaseStashItem = stashItem;
                        _purchaseStashType = eventType;
                        ScreenManager.AddScreen(new PurchaseUIScreen(this.MenuExit, Localization.String_Upgrade,
                            _purchaseStashItem.GetPurchasePrice(), 
                            String.Format(Localization.String_UpgradeBoosterQuestion, _purchaseStashItem.Title),
                            "ui", _purchaseStashItem.GraphicName, new Vector2(2.0f), 0), ControllingPlayer);
                    }
                    break;

                case UIStashItem.EventType.Purchase:
                    {
                        _purchaseStashItem = stashItem;
                        _purchaseStashType = eventType;
                        ScreenManager.AddScreen(new PurchaseUIScreen(this.MenuExit, Localization.String_Purchase,
                            _purchaseStashItem.GetPurchasePrice(), 
                            String.Format(Localization.String_PurchaseExtraQuestion, _purchaseStashItem.Title),
                            "ui", _purchaseStashItem.GraphicName, new Vector2(2.0f), 0), ControllingPlayer);
                    }
                    break;

                case UIStashItem.EventType.Activate:
                    {
                        _stashManager.SetActiveItem(stashItem.ItemGroupId, stashItem.ItemId);
                        stashItem.Activate();
                    }
                    break;

                case UIStashItem.EventType.Deactivate:
                    {
                        // A null id clears the group's active item.
                        _stashManager.SetActiveItem(stashItem.ItemGroupId, null);
                        stashItem.Deactivate();
                    }
                    break;

                // At most one row is unfolded. With row 0 unfolded, tapping row 2 folds row 0 and
                // unfolds row 2; tapping row 2 again only folds it and clears the tracked row.
                case UIStashItem.EventType.ToggleFold:
                    {
                        if (_currentExpandedItem != null)
                        {
                            _currentExpandedItem.Collapse();
                            _itemContainer.ChildUpdated(_currentExpandedItem);
                            // After a row changes height, positions are recomputed from the next
                            // row onward and bounds are reset before scrolling that row into view.
                            _itemContainer.CalculateChildDrawPositions(_currentExpandedItem.GetIndex() + 1, 200);
                            _itemContainer.ResetChildrenBounds(null, null);
                            _itemContainer.ScrollChildToVisible(_currentExpandedItem);
                        }

                        if (_currentExpandedItem != stashItem)
                        {
                            // Unfolding is given the group's active item so the row can show which
                            // one is in use.
                            stashItem.Expand(_stashManager.GetActiveItem(stashItem.ItemGroupId));
                            _itemContainer.ChildUpdated(stashItem);
                            _itemContainer.CalculateChildDrawPositions(stashItem.GetIndex() + 1, 200);
                            _itemContainer.ResetChildrenBounds(null, null);
                            _itemContainer.ScrollChildToVisible(stashItem);

                            _currentExpandedItem = stashItem;
                        }
                        else
                        {
                            _currentExpandedItem = null;
                        }
                    }
                    break;
            }
        }

        // purchase upgrade or extra
        private void PurchaseStashItem()
        {
            int fruitPrice = _purchaseStashItem.GetPurchasePrice();

            if (_purchaseStashItem != null)
            {
                // When the balance is short, a new confirmation screen with the same title and
                // question (but a different graphic) is opened and nothing is spent.
                if (_stash < fruitPrice)
                {
                    string purchaseQuestionTitle = _purchaseStashType == UIStashItem.EventType.Upgrade ? Localization.String_Upgrade : Localization.String_Purchase;
                    string purchaseQuestionText = _purchaseStashType == UIStashItem.EventType.Upgrade ?
                        String.Format(Localization.String_UpgradeBoosterQuestion, _purchaseStashItem.Title) :
                        String.Format(Localization.String_PurchaseExtraQuestion, _purchaseStashItem.Title);

                    ScreenManager.AddScreen(new PurchaseUIScreen(this.MenuExit, purchaseQuestionTitle,
                        fruitPrice,
                        purchaseQuestionText,
                        "ui", "levels_ui", new Vector2(2.0f), 0), ControllingPlayer);
                    return;
                }

                int level = _stashManager.GetItemLevel(_purchaseStashItem.ItemId);
                int levelMax = _stashManager.GetItemMaxLevel(_purchaseStashItem.ItemId);

                if (_purchaseStashType == UIStashItem.EventType.Upgrade)
                {
                    // Upgrades stop at the max level: level 2 of 3 becomes 3 and the price is
                    // withdrawn; at 3 of 3 nothing happens.
                    if (level < levelMax)
                    {
                        _stash = _gameState.WithdrawCurrency(fruitPrice);

                        level++;
                        _stashManager.SetItemLevel(_purchaseStashItem.ItemId, level);
                        _purchaseStashItem.Upgrade(level);

                        _audioPolicy.PlaySound(_upgradeSound);
                        SendClientEvent(MenuEvent.MenuItem.FruitUpdated);
                    }
                }
                else if (_purchaseStashType == UIStashItem.EventType.Purchase)
                {
                    // Only an unowned item (level 0) can be bought; it becomes level 1 and the
                    // active item of its group.
                    if (level == 0)
                    {
                        _stash = _gameState.WithdrawCurrency(fruitPrice);

                        level = 1;
                        _stashManager.SetItemLevel(_purchaseStashItem.ItemId, level);

                        _stashManager.SetActiveItem(_purchaseStashItem.ItemGroupId, _purchaseStashItem.ItemId);

                        _purchaseStashItem.Purchase();

                        _audioPolicy.PlaySound(_upgradeSound);
                        SendClientEvent(MenuEvent.MenuItem.FruitUpdated);
                    }
                }
            }
        }

        /// <summary>
        /// Receives results from the confirmation screens this screen opens. Cancel re-reads the
        /// balance, fruit changes are passed on to this screen's own client, and a confirmation
        /// performs the pending stash purchase.
        /// </summary>
        private void MenuExit(object sender, MenuEvent menuEvent)
        {
            MenuEvent.MenuItem menuAction = menuEvent.GetItem();

            switch (menuAction)
            {
                case MenuEvent.MenuItem.Cancel:
                    _stash = _gameState.GetCurrencyBalance();
                    break;
                case MenuEvent.MenuItem.FruitUpdated:
                case MenuEvent.MenuItem.FruitMultiplierUpdated:
                    SendClientEvent(menuAction);
                    break;

                case MenuEvent.MenuItem.PurchaseConfirmed:
                    PurchaseStashItem();
                    break;
            }
        }

        #endregion

        #region IAP & Ad Handling

        /// <summary>
        /// Rebuilds the fruit view in a fixed order: the missing-fruit notice, video ad row,
        /// interstitial ad row, product rows, then the restore button. Existing rows are reused
        /// through _storeItemList.
        /// </summary>
        private void ShowStoreItems()
        {
            _itemContainer.RemoveAllChildren(false);

            if (_missingFruit > 0)
            {
                // The missing amount is formatted with the fruit symbol appended before being
                // placed in the notice.
                UIText text = new UIText(_contentManager, String.Format(Localization.String_NotEnoughFruit, _missingFruit + Localization.String_FruitSymbol), this.ScreenManager.Font, Color.Orange);
                text.SetTextLayout(UIText.UITextLayout.SplitLines);
                text.AddTo(_itemContainer);
            }

            if (_storeItemList == null)
            {
                _storeItemList = new Dictionary<string, UIStoreItem>();
            }

            // create all items that are not created yet
            CreateVideoAdItem();
                
            CreateInterstitialAdItem();

            CreateFruitStoreItems();
        }

        /// <summary>
        /// The first call builds the video ad row and restores its cooldown from the
        /// "expirytime_videoad" setting; later calls only re-add the existing row, since the
        /// container was just cleared.
        /// </summary>
        private void CreateVideoAdItem()
        {
            if (_videoAdItem == null)
            {
                string adId = "ad_video";
                _videoAdItem = new UIStoreItem(_contentManager, adId, true, VideoAdButton_Tapped);
                _storeItemList[adId] = _videoAdItem;
                _itemContainer.AddChild(_videoAdItem);

                string statusText = _videoAdDescriptionString;
                string priceText = Localization.String_Free;
                Color priceColor = Color.LightGreen;
                bool adIsActive = true;

                DateTime currentTime = DateTime.Now;
                // Defaults to now, so with no saved setting the ad is available. An unparsable
                // string makes TryParse yield DateTime.MinValue, which also counts as expired.
                _videoAdExpiryTime = currentTime;
                string expiryString = Settings.ReadSetting<string>("expirytime_videoad");
                if (expiryString != null)
                {
                    DateTime.TryParse(expiryString, out _videoAdExpiryTime);

                    // A saved expiry still in the future disables the row, greys the price and
                    // shows the countdown instead of the description.
                    if (_videoAdExpiryTime.CompareTo(currentTime) > 0)
                    {
                        adIsActive = false;
                        priceColor = Color.Gray;

                        TimeSpan span = _videoAdExpiryTime - currentTime;
                        statusText = String.Format(Localization.String_AdsAvailableAfterNN, span.Minutes, span.Seconds);
                    }
                }

                _videoAdItem.SetDescription(statusText, ScreenManager.Font, Color.White);
                _videoAdItem.SetPrice(priceText, null, ScreenManager.Font, Color.White, priceColor);
                _videoAdItem.SetAmount(_videoAdReward.ToString() + Localization.String_FruitSymbol, ScreenManager.Font, Color.LightGreen, "fruit_ui", Color.White);
                _videoAdItem.SetActive(adIsActive);
                // Currency holds the reward paid out for this row.
                _videoAdItem.Currency = _videoAdReward;
            }
            else
            {
                _itemContainer.AddChild(_videoAdItem);            
            }
        }

        /// <summary>
        /// Same build-or-re-add logic as the video ad row, using the "expirytime_interstitialad"
        /// setting.
        /// </summary>
        private void CreateInterstitialAdItem()
        {
            if (_interstitialAdItem == null)
            {
                string adId = "ad_interstitial";
                _interstitialAdItem = new UIStoreItem(_contentManager, adId, true, InterstitialAdButton_Tapped);
                _storeItemList[adId] = _interstitialAdItem;
                _itemContainer.AddChild(_interstitialAdItem);

                string statusText = _interstitialAdDescriptionString;
                string priceText = Localization.String_Free;
                Color priceColor = Color.LightGreen;
                bool adIsActive = true;

                DateTime currentTime = DateTime.Now;
                _interstitialAdExpiryTime = currentTime;
                string expiryString = Settings.ReadSetting<string>("expirytime_interstitialad");
                if (expiryString != null)
                {
                    DateTime.TryParse(expiryString, out _interstitialAdExpiryTime);

    
                    if (_interstitialAdExpiryTime.CompareTo(currentTime) > 0)
                    {
                        adIsActive = false;
                        priceColor = Color.Gray;

                        TimeSpan span = _interstitialAdExpiryTime - currentTime;
                        statusText = String.Format(Localization.String_AdsAvailableAfterNN, span.Minutes, span.Seconds);
                    }
                }

                _interstitialAdItem.SetDescription(statusText, ScreenManager.Font, Color.White);
                _interstitialAdItem.SetPrice(priceText, null, ScreenManager.Font, Color.White, priceColor);
                // The amount label is built from the video reward value, while Currency below uses
                // the interstitial reward.
                _interstitialAdItem.SetAmount(_videoAdReward.ToString() + Localization.String_FruitSymbol, ScreenManager.Font, Color.LightGreen, "fruit_ui", Color.White);
                _interstitialAdItem.SetActive(adIsActive);
                _interstitialAdItem.Currency = _interstitialAdReward;
            }
            else
            {
                _itemContainer.AddChild(_interstitialAdItem); 
            }
        }

        /// <summary>
        /// Adds a row for each product the purchase manager lists, or a "store not available"
        /// message. The local table maps product ids to fruit amounts; ids not in it get 0 because
        /// TryGetValue sets the out value to default on a miss.
        /// </summary>
        private void CreateFruitStoreItems()
        {
            // item Ids to currency
            Dictionary<string, int> dict = new Dictionary<string, int>();
            dict.Add("fruit_s", 1000);
            dict.Add("fruit_m", 7000);
            dict.Add("fruit_l", 50000);
            dict.Add("fruit_xl", 400000);
            dict.Add("fruit_x2", 0); // fruit multiplier is respected by the fruit handler, doesn't need to be set here

            int currency = 0;

            if (_purchaseManager.IsStoreAvailable())
            {
                bool dataRequested = false;

                // fruit products
                List<string> productIdList = _purchaseManager.GetProductIds();
                foreach (string productId in productIdList)
                {
                    // New products start disabled with a spinner until ProductDataReceived fills
                    // in their name and price; known products are only re-added.
                    if (!_storeItemList.Keys.Contains(productId))
                    {
                        UIStoreItem storeItem = new UIStoreItem(_contentManager, productId, true, StoreItemButton_Tapped);
                        _storeItemList[productId] = storeItem;
                        _itemContainer.AddChild(storeItem);
                        storeItem.ShowSpinner(true);
                        storeItem.SetActive(false);
                        dict.TryGetValue(productId, out currency);
                        storeItem.Currency = currency;
                        dataRequested = true;
                    }
                    else
                    {
                        _itemContainer.AddChild(_storeItemList[productId]);
                    }
                }

                // A new restore button is created each time the fruit view is rebuilt.
                UITextButton restoreButton = new UITextButton(_contentManager, Localization.String_RestorePurchases, ScreenManager.Font, 384, 80,
                    Color.Turquoise, true);
                restoreButton.SetClientEvent(RestoreButton_Tapped);
                restoreButton.AddTo(_itemContainer);

                // Product data is requested only when at least one new row was created, so
                // returning to the fruit view does not ask again.
                if (dataRequested)
                {
                    _purchaseManager.RequestProductUIData(PurchaseServiceId.All);
                }
            }
            else
            { 
                string statusText = Localization.String_IAPStoreNotAvailable;
                 // The WP7 platform gets its own wording for the unavailable store.
                 if (GlobalData.GetPlatform().Equals("WP7"))
                 {
                     statusText = Localization.String_IAPStoreNotAvailableWP7;
                 }

                UIText text = new UIText(_contentManager, statusText, ScreenManager.Font, Color.Gray);
                text.Scale = new Vector2(1.0f);
                text.SetVAlign(64, VAlignRule.TopInContainer, null);
                text.SetTextLayout(UIText.UITextLayout.SplitLines);
                text.AddTo(_itemContainer);
            }
        }

        /// <summary>
        /// Shows the video ad only when the ad manager reports it ready; the reward and cooldown
        /// are handled later in AdManagerCallback, not here.
        /// </summary>
        protected void VideoAdButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            bool isAvailable = _adManager.GetAdStatus(AdServiceID.AdMob, AdType.Video) == AdStatus.AdAvailable;
            if (isAvailable)
            {
                _adManager.ShowAd(AdServiceID.AdMob, AdType.Video, "ad_video");
            }
            else
            {
                InformationDialog.ShowDialog("", Localization.String_ErrorNoAdsAvailable, Localization.String_OK, null);
            }
        }

        /// <summary>
        /// Starts the interstitial cooldown, saves its expiry as a string, disables the row, and
        /// pays the reward at once through GiveFruit.
        /// </summary>
        protected void InterstitialAdButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            _interstitialAdExpiryTime = DateTime.Now.AddMinutes(_interstitialAdMinutes);
            string expiryString = _interstitialAdExpiryTime.ToString();
            // Saved so that CreateInterstitialAdItem can restore the cooldown the next time the
            // row is built.
            Settings.WriteSetting<string>("expirytime_interstitialad", expiryString);

            TimeSpan span = _interstitialAdExpiryTime - DateTime.Now;
            UIStoreItem item = _storeItemList["ad_interstitial"];
            item.SetDescription(String.Format(Localization.String_AdsAvailableAfterNN, span.Minutes, span.Seconds), ScreenManager.Font, Color.White);
            item.SetPrice(Localization.String_Free, null, ScreenManager.Font, Color.White, Color.Gray);
            item.SetActive(false);

            _adFruitToGive = _interstitialAdReward;
            GiveFruit();
        }
        /// <summary>
        /// Starts a purchase from the store that supplied this row's data; the progress dialog is
        /// hidden in PurchaseManagerCallback on success, failure, timeout, or when the multiplier
        /// is consumed or restored.
        /// </summary>
        protected void StoreItemButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            UIStoreItem item = (UIStoreItem)sender;
            string itemId = item.ProductId;

            ProgressDialog.ShowDialog();
            _purchaseManager.PurchaseProduct(itemId, item.StoreId);
        }

        /// <summary>
        /// The progress dialog shown here is hidden when the purchase manager reports RestoreEnded.
        /// </summary>
        protected void RestoreButton_Tapped(Object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            ProgressDialog.ShowDialog();
            _purchaseManager.RestorePurchases(PurchaseServiceId.All);
        }

        /// <summary>
        /// Fills a product row from store data. The product id must already be a key in
        /// _storeItemList, since the indexer throws otherwise.
        /// </summary>
        private void ProductDataReceived(PurchaseProductData data)
        {
            UIStoreItem item = _storeItemList[data.productID];
            PurchaseServiceId currentStore = data.eventStoreID;
            int currency = 0;
            string amount = null;
            string description = Localization.String_Undefined;
            if (data.productName != null)
            {
                // The store name is shown in upper case with a fixed parenthesised suffix removed.
                description = data.productName.ToUpper();
                description = description.Replace(" (SNAKE REWIND)", "");
            }

            // The price comes from the store that sent this event and is passed through
            // ValidateFontString with the screen font before display.
            string price = _purchaseManager.ValidateFontString(data.productPrices[currentStore], ScreenManager.Font);

            // These amounts repeat the table in CreateFruitStoreItems; for example "fruit_m" gives
            // 7000 and the label "7000" plus the fruit symbol. The multiplier gets "x2" and no
            // currency.
            switch (data.productID)
            {
                case "fruit_s":
                    currency = 1000;
                    amount = currency + Localization.String_FruitSymbol;
                    break;
                case "fruit_m":
                    currency = 7000;
                    amount = currency + Localization.String_FruitSymbol;
                    break;
                case "fruit_l":
                    currency = 50000;
                    amount = currency + Localization.String_FruitSymbol;
                    break;
                case "fruit_xl":
                    currency = 400000;
                    amount = currency + Localization.String_FruitSymbol;
                    break;
                case "fruit_x2":
                    amount = "x2";
                    break;
                default:
                    amount = "NO FRUIT";
                    break;
            }

            PurchaseType purchaseType = data.purchaseType;

            bool active = true;
            Color priceColor = Color.LightGreen;
            Color priceTextColor = Color.Yellow;
            string priceString = Localization.String_Purchase;

            // An owned non-consumable is disabled and labelled purchased without a price;
            // consumables stay buyable after purchase.
            if (data.purchaseStatus == PurchaseStatus.Purchased && purchaseType != PurchaseType.Consumable)
            {
                active = false;
                priceString = Localization.String_Purchased;
                price = null;
                priceTextColor = Color.White;
                priceColor = Color.Gray;
            }

            item.SetActive(active);
            item.SetPrice(priceString, price, ScreenManager.Font, priceTextColor, priceColor);
            item.SetDescription(description, ScreenManager.Font, Color.White);
            item.SetAmount(amount, ScreenManager.Font, Color.LightGreen, "fruit_ui", Color.White);
            item.Currency = currency;
            item.StoreId = currentStore;
        }

        /// <summary>
        /// A null record or the id "*" marks every non-ad row unavailable; otherwise only the named
        /// row, if present, is marked.
        /// </summary>
        private void ProductDataFailed(PurchaseProductData data)
        {
            if (data == null || data.productID == "*")
            {
                foreach (KeyValuePair<string, UIStoreItem> pair in _storeItemList)
                {
                    if (!pair.Key.StartsWith("ad_"))
                    {
                        pair.Value.ShowStatusText(true, Localization.String_ItemNotAvailable, ScreenManager.Font, Color.LightGray);
                        pair.Value.SetActive(false);
                    }
                }
            }
            else
            {
                if (_storeItemList.ContainsKey(data.productID))
                {
                    UIStoreItem item = _storeItemList[data.productID];
                    item.ShowStatusText(true, Localization.String_ItemNotAvailable, ScreenManager.Font, Color.LightGray);
                    item.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Deposits the pending ad reward, notifies the client and clears the pending amount. In
        /// store-only mode it closes the screen once the balance exceeds the missing amount:
        /// missing 500 and a balance of 600 closes it, while exactly 500 does not.
        /// </summary>
        private void GiveFruit()
        {
            _stash = _gameState.DepositCurrency(_adFruitToGive);
            SendClientEvent(MenuEvent.MenuItem.FruitUpdated);

            _adFruitToGive = 0;

            if (_missingFruit > 0 && _stash > _missingFruit)
            {
                this.OnCancel();
            }
        }

        /// <summary>
        /// Routes purchase manager events: product data fills or disables rows, purchase results
        /// update the balance and hide the progress dialog, and restore or consume events handle
        /// the multiplier and consume other products.
        /// </summary>
        private void PurchaseManagerCallback(object sender, PurchaseProductData data)
        {
            switch (data.purchaseEvent)
            {
                case PurchaseEvent.ProductDataReceived:
                {
                    ProductDataReceived(data);
                }
                break;
                case PurchaseEvent.ProductDataFailed:
                {
                    ProductDataFailed(data);
                }
                break;
                case PurchaseEvent.PurchaseSucceeded:
                {
                    ProgressDialog.HideDialog();

                    // The fruit amount comes from the row's Currency, which is 0 for the
                    // multiplier and for ids outside the fruit table.
                    int currency = _storeItemList[data.productID].Currency;

                    _stash = _gameState.DepositCurrency(currency);
                    SendClientEvent(MenuEvent.MenuItem.FruitUpdated);

                    // The same store-only auto-close rule as in GiveFruit.
                    if (_missingFruit > 0 && _stash > _missingFruit)
                    {
                        this.OnCancel();
                    }
                }
                break;
                case PurchaseEvent.PurchaseConsumed:
                case PurchaseEvent.RestoreSucceeded:
                {
                    string productId = data.productID;
                    switch (productId)
                    {
                        // The multiplier is recorded as stash item "fruitmultiplier" at level 1,
                        // its row is marked purchased, and the client is told through
                        // FruitMultiplierUpdated.
                        case "fruit_x2":
                        {
                            ProgressDialog.HideDialog();
                            _stashManager.SetItemLevel("fruitmultiplier", 1);

                            UIStoreItem fruitMult = _storeItemList["fruit_x2"];
                            fruitMult.SetPrice(Localization.String_Purchased, null, ScreenManager.Font, Color.White, Color.Gray);
                            fruitMult.SetActive(false);

                            SendClientEvent(MenuEvent.MenuItem.FruitMultiplierUpdated);
                        }
                        break;
                        default:
                        {
                            // Every other real product id is passed to ConsumePurchase for the
                            // store that reported it; "*" is skipped.
                            if (productId != "*")
                            {
                                _purchaseManager.ConsumePurchase(productId, data.eventStoreID);
                            }
                        }
                        break;
                    }
                }
                break;
                case PurchaseEvent.PurchaseFailed:
                {
                    ProgressDialog.HideDialog();

                    string errorText = data.errorText;
                    // An error dialog appears only when the store supplied error text; otherwise
                    // the progress dialog just closes.
                    if (errorText != null)
                    {
                        InformationDialog.ShowDialog(Localization.String_ErrorTitle, errorText, Localization.String_OK, null);
                    }
                }
                break;
                case PurchaseEvent.Timeout:
                {
                    ProgressDialog.HideDialog();
                }
                break;
                case PurchaseEvent.RestoreEnded:
                {
                    ProgressDialog.HideDialog();
                }
                break;
                // The remaining events need no action.
                default:
                case PurchaseEvent.Unrecognized:
                case PurchaseEvent.RestoreStarted:
                case PurchaseEvent.RestoreFailed:
                case PurchaseEvent.PurchaseCancelled:
                break;
            }
        }

        /// <summary>
        /// Tracks the video ad lifecycle. AdOpened silences music and stops drawing. AdClosed for
        /// "ad_video" sets the pending reward. AdResumed restores music and drawing, and only if a
        /// reward is pending starts the cooldown, saves it, disables the row and pays out. A resume
        /// without a preceding close therefore grants nothing.
        /// </summary>
        private void AdManagerCallback(object sender, AdCallback data)
        {
            if (data.adService == AdServiceID.AdMob || data.adType == AdType.Video)
            {
                switch (data.adStatus)
                {
                    case AdStatus.AdLeftApp:
                    {
                    }
                    break;

                    case AdStatus.AdOpened:
                    {
                        _audioPolicy.SetSongVolume(0, 0);
                        ScreenManager.DisableDraw = true;
                    }
                    break;

                    case AdStatus.AdResumed:
                    {
                        _audioPolicy.SetSongVolume(1, 2000);
                        ScreenManager.DisableDraw = false;
                        if (_adFruitToGive > 0)
                        {
                            _videoAdExpiryTime = DateTime.Now.AddMinutes(_videoAdMinutes);
                            string expiryString = _videoAdExpiryTime.ToString();
                            Settings.WriteSetting<string>("expirytime_videoad", expiryString);

                            TimeSpan span = _videoAdExpiryTime - DateTime.Now;
                            UIStoreItem item = _storeItemList["ad_video"];
                            item.SetDescription(String.Format(Localization.String_AdsAvailableAfterNN, span.Minutes, span.Seconds), ScreenManager.Font, Color.White);
                            item.SetPrice(Localization.String_Free, null, ScreenManager.Font, Color.White, Color.Gray);
                            item.SetActive(false);

                            GiveFruit();
                        }
                    }
                    break;

                    case AdStatus.AdClosed:
                    {
                        if (data.adKey == "ad_video")
                        {
                            _adFruitToGive = _videoAdReward;
                        }
                    }
                    break;

                    case AdStatus.AdAvailable:
                    {
                    }
                    break;

                    case AdStatus.AdNotAvailable:
                    {
                        if (data.adService == AdServiceID.AdMob)
                        {
                            // The "ad_video" row must exist here, since the indexer throws for a
                            // missing key.
                            UIStoreItem item = _storeItemList["ad_video"];
                            item.ShowStatusText(true, Localization.String_ItemNotAvailable, ScreenManager.Font, Color.LightGray);
                            item.SetActive(false);
                        }
                    }
                    break;
                }
            }
        }

        #endregion
    }
}
