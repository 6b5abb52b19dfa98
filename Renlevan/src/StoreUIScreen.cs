/*
 * Builds and runs the fruit store screen: a scrolling list with a rewarded-ad row, one row per
 * in-app product and a restore button. Activate takes the game state, audio, purchase and ad
 * services from the game's service container, registers this screen's callbacks with the purchase
 * and ad managers, and lays out the UI. Product rows start disabled with spinners and are filled
 * in when PurchaseManagerCallback reports product data. Purchases and watched ads deposit fruit
 * into the game state, notify the client, and close the screen once the balance reaches the target
 * given to the constructor. A cooldown stored in settings locks the ad row, and Update counts it
 * down.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using PurchaseManagement;
using AdManagement;
using System.Linq;

namespace Renlevan
{
    public class StoreUIScreen : PhoneUIScreen
    {
        /// <summary>
        /// Fruit deposited for one rewarded ad. It is also shown as the ad row's amount and stored
        /// as that row's Currency.
        /// </summary>
        private static int _adFruitReward = 250;
        private static int _adFruitPlayCount = 10;
        /// <summary>
        /// Cooldown after a rewarded ad, added to the current time in GiveFruit. 59.98 minutes is
        /// 59 min 58.8 s, so the countdown's Minutes and Seconds components start near 59 and 58,
        /// and the span never reaches an hour.
        /// </summary>
        private static double _adFruitMinutes = 59.98;

        /// <summary>
        /// Store rows keyed by product id, plus the "fruit_ad" entry for the ad row. Purchase and
        /// ad events look up their row here.
        /// </summary>
        private Dictionary<string, UIStoreItem> _storeItemList;
        private IPurchaseManager _purchaseManager;
        private IAdManager _adManager;
        private IGameState _gameState;
        /// <summary>
        /// Last known currency balance. It is refreshed from each DepositCurrency return value and
        /// compared with _stashTarget.
        /// </summary>
        private int _stash = 0;
        private UIContainer _storeContainer;
        /// <summary>
        /// Song volume saved when an ad opens, so it can be restored when the ad closes.
        /// </summary>
        private float _songVolume;
        private int _adFruitToGive = 0; // Set to the amount of fruit to give after next interstitial ad is watched
        /// <summary>
        /// Balance at which the screen closes itself after a deposit. If the balance starts below
        /// it, a not-enough-fruit notice is shown.
        /// </summary>
        private int _stashTarget = 0;
        /// <summary>
        /// Moment the ad row unlocks again. A time now or in the past means the ad can be offered.
        /// </summary>
        DateTime _adExpiryTime = DateTime.Now;
        string _adDescriptionString = Common.Localization.Localization.String_WatchVideo;

        private UIStoreItem _fruitAdItem;

        /// <summary>
        /// Only records the target and creates the row map. Services and UI are set up in Activate,
        /// which must run before Update or any callback.
        /// </summary>
        public StoreUIScreen(EventHandler<MenuEvent> clientEvent, int stashTarget)
            : base(clientEvent)
        {
            // Create a store item for each fruit package + the ad package
            _stashTarget = stashTarget;
            _storeItemList = new Dictionary<string, UIStoreItem>();
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);
            // Setup runs only for a fresh instance. A preserved instance keeps the services,
            // callbacks and UI it already built.
            if (!instancePreserved)
            {
                Game game = PlatformSupport.GlobalData.RenlevanGame;
                _gameState = (IGameState)game.Services.GetService(typeof(IGameState));
                _stash = _gameState.GetCurrencyBalance();

                _audioPolicy = (IAudioPolicy)game.Services.GetService(typeof(IAudioPolicy));

                _purchaseManager = (IPurchaseManager)game.Services.GetService(typeof(IPurchaseManager));
                // Registering here routes product data, purchase results and restore results into
                // PurchaseManagerCallback.
                _purchaseManager.SetupClientEvent(PurchaseManagerCallback);

                _adManager = (IAdManager)game.Services.GetService(typeof(IAdManager));
                _adManager.SetClientCallback(new EventHandler<AdCallback>(AdManagerCallback));

                UIContainer _container = new UIContainer(_contentManager);
                _container.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                _container.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                _container.SetLayout(new Vector2(432f, 432f), FlowRule.NoFlow);
                _container.SetDefaultSpacing(new Vector2(16f, 16f), new Vector2(8f, 8f));
                _container.DrawRaster = true;
                _UIRoot.AddChild(_container);

                SetTitle(Common.Localization.Localization.String_FruitStore, Color.Teal, _container);

                _storeContainer = new UIContainer(_contentManager);
                // The inner list is 400x400 inside the 432x432 frame and scrolls vertically, so
                // any number of product rows fits.
                _storeContainer.SetLayout(new Vector2(400f, 400f), FlowRule.VerticalListFlow);
                _storeContainer.SetDefaultSpacing(new Vector2(32f, 8f), new Vector2(8f, 8f));
                _storeContainer.SetHAlign(HAlignRule.CenterInContainer, _container);
                _storeContainer.SetVAlign(VAlignRule.CenterInContainer, _container);
                _storeContainer.VerticalScrollAllowed = true;
                _storeContainer.DrawRecessEdge = true;
                _storeContainer.BackgroundColor = Color.Black;
                _storeContainer.AddTo(_container);
                _rotationList.Add(_storeContainer);

                if (_stash < _stashTarget)
                {
                    UIText stashText = new UIText(_contentManager, Common.Localization.Localization.String_NotEnoughFruit, ScreenManager.Font, Color.Orange);
                    stashText.SetTextLayout(UIText.UITextLayout.SplitLines);
                    stashText.AddTo(_storeContainer);
                }
                // Create store item components
                CreateFruitAdItem();
                CreateFruitStoreItems();

                UITextButton restoreButton = new UITextButton(_contentManager, Common.Localization.Localization.String_RestorePurchases, ScreenManager.Font, 384f, 80f, Color.Turquoise, true);
                restoreButton.SetClientEvent(RestoreButton_Tapped);
                restoreButton.AddTo( _storeContainer);
            }
        }

        private void CreateFruitAdItem()
        {
            // This key also names the ad placement in ShowAd. AdManagerCallback matches it against
            // adKey to credit the reward.
            string adItemId = "fruit_ad";
            // Create the ad item since you can only get this one if ads are available
            _fruitAdItem = new UIStoreItem(_contentManager, adItemId, true, FruitAdButton_Tapped);
            _storeItemList[adItemId] = _fruitAdItem;
            _storeContainer.AddChild(_fruitAdItem);
            string description = _adDescriptionString;
            string priceText = Common.Localization.Localization.String_Free;
            Color priceColor = Color.LightGreen;
            bool active = true;

            DateTime currentTime = DateTime.Now;
            // Defaults the unlock time to now. With no stored setting, the row starts active and
            // Update sees no countdown.
            _adExpiryTime = currentTime;
            // Check if it has been too soon since last playback
            string expiryTime = PlatformSupport.Settings.ReadSetting<string>("expirytime_adfruit", null);
            if (expiryTime != null)
            {
                // A string that fails to parse leaves _adExpiryTime at DateTime.MinValue, which is
                // earlier than now, so the row stays active.
                DateTime.TryParse(expiryTime, out _adExpiryTime);
                // Example: a stored expiry of 10:30:00 with the time now at 10:05:20 leaves 24 min
                // 40 s. The row is grayed, disabled and shows 24 and 40 in the countdown text.
                if (_adExpiryTime.CompareTo(currentTime) > 0)
                {
                    active = false;
                    priceColor = Color.Gray;
                    TimeSpan remainingTime = _adExpiryTime - currentTime;
                    description = String.Format(Common.Localization.Localization.String_AdsAvailableAfterNN, remainingTime.Minutes, remainingTime.Seconds);
                }
            }

            _fruitAdItem.SetDescription(description, ScreenManager.Font, Color.White);
            _fruitAdItem.SetPrice(priceText, null, ScreenManager.Font, Color.White, priceColor);
            _fruitAdItem.SetAmount("" + _adFruitReward + Common.Localization.Localization.String_FruitSymbol, ScreenManager.Font, Color.LightGreen, "fruit_cross_ui", Color.White);
            _fruitAdItem.SetActive(active);
            // Currency holds the reward, so the row carries the same amount it displays.
            _fruitAdItem.Currency = _adFruitReward;

        }

        private void CreateFruitStoreItems()
        {
            if (_purchaseManager.IsStoreAvailable() == true)
            {
                List<string> productIds = _purchaseManager.GetProductIds();
                foreach (var p in productIds)
                {
                    // Each product id gets a placeholder entry. Dictionary.Add throws on an
                    // existing key, so ids must be distinct and must not equal "fruit_ad".
                    _storeItemList.Add(p, null);
                }

                // Keys are copied to a list so dictionary entries can be assigned while iterating.
                // The ad key is dropped so its row is not rebuilt.
                IList<string> keys = _storeItemList.Keys.ToList();
                // Remove generated key
                if (keys.Contains("fruit_ad"))
                {
                    keys.Remove("fruit_ad");
                }
                foreach (var s in keys)
                {
                    UIStoreItem item = new UIStoreItem(_contentManager, s, true, StoreItemButton_Tapped);
                    _storeItemList[s] = item;
                    _storeContainer.AddChild(item);
                    item.ShowSpinner(true);
                    // Rows stay disabled with a spinner until ProductDataReceived or
                    // ProductDataFailed updates them.
                    item.SetActive(false);
                }
                // request product data from both stores
                _purchaseManager.RequestProductUIData(PurchaseManagement.PurchaseServiceId.None);
            }
            else
            {
                string notAvailableMessage = Common.Localization.Localization.String_IAPStoreNotAvailable;
                UIText missingText = new UIText(_contentManager, notAvailableMessage, spriteFont: ScreenManager.Font, color: Color.Gray);
                missingText.Scale = new Vector2(1f);
                missingText.SetVAlign(64f, VAlignRule.TopInContainer, null);
                missingText.SetTextLayout(UIText.UITextLayout.SplitLines);
                missingText.AddTo(_storeContainer);
            }
        }

        /// <summary>
        /// Shows a Heyzap interstitial under the "fruit_ad" key, but only when the manager reports
        /// one available. The fruit itself is credited later through AdManagerCallback, not here.
        /// </summary>
        protected void FruitAdButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);
            AdStatus adStatus = _adManager.GetAdStatus(AdServiceID.Heyzap, AdType.Interstitial);
            bool adsAvailable = (adStatus == AdStatus.AdAvailable);
            if (adsAvailable == true)
            {
                _adManager.ShowAd(AdServiceID.Heyzap, AdType.Interstitial, "fruit_ad");
            }
            else
            {
                PlatformSupport.InformationDialog.ShowDialog("", "Sorry, no ads available at the moment. Please try again later.", Common.Localization.Localization.String_OK);
            }
        }

        protected void StoreItemButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);
            // Rows are enabled only by ProductDataReceived, which also sets StoreId. The id and
            // store passed on here therefore come from that product's data.
            UIStoreItem item = (UIStoreItem)sender;
            string itemId = item.ProductId;
            // The outcome returns as a PurchaseSucceeded event, handled in
            // PurchaseManagerCallback.
            _purchaseManager.PurchaseProduct(itemId, item.StoreId);
        }

        protected void RestoreButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0f, false, true);
            // Restored purchases come back as RestoreSucceeded events. Restoring "fruit_x2"
            // re-enables the multiplier.
            _purchaseManager.RestorePurchases(PurchaseManagement.PurchaseServiceId.None);
        }

        /// <summary>
        /// Tells the client the menu was cancelled and leaves the screen. It is also called after a
        /// deposit reaches the stash target.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();
            this.SendClientEvent(MenuEvent.MenuItem.Cancel);
            this.ExitScreen();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            DateTime currentTime = DateTime.Now;

            // Update ad item time
            if (_fruitAdItem.IsActive == false)
            {
                if (_adExpiryTime.CompareTo(currentTime) > 0)
                {
                    TimeSpan remainingTime = _adExpiryTime - currentTime;
                    _fruitAdItem.SetDescription(String.Format(Common.Localization.Localization.String_AdsAvailableAfterNN, remainingTime.Minutes,  remainingTime.Seconds), ScreenManager.Font, Color.White);
                }
                else
                {
                    _fruitAdItem.SetDescription(_adDescriptionString, ScreenManager.Font, Color.White);
                    _fruitAdItem.SetPrice(Common.Localization.Localization.String_Free, null, ScreenManager.Font, Color.White, Color.LightGreen);
                    _fruitAdItem.SetActive(true);
                }
            }
        }


        /// <summary>
        /// Fills in one product row from store data. The indexer needs an existing row for
        /// data.productID.
        /// </summary>
        private void ProductDataReceived(PurchaseProductData data)
        {
            UIStoreItem item = _storeItemList[data.productID];
            PurchaseServiceId store = data.eventStoreID;
            // Calculate amount in fruit
            int amount = 0;
            string amountString = null;
            // Despite its name, this holds the upper-cased product name and becomes the row's
            // description. The price shown is the one for the store that raised this event, passed
            // through ValidateFontString with the screen font.
            string priceString = data.productName.ToUpper();
            string strippedPriceString = _purchaseManager.ValidateFontString(data.productPrices[store], ScreenManager.Font);
            // Maps each fruit pack id to its deposit. "fruit_x2" and unknown ids keep amount 0, so
            // buying them deposits no fruit. Example: "fruit_m" gives 7000 and a label of 7000
            // followed by the fruit symbol.
            switch (data.productID)
            {
                case "fruit_s":
                    amount = 1000;
                    amountString = amount + Common.Localization.Localization.String_FruitSymbol;
                    break;
                case "fruit_m":
                    amount = 7000;
                    amountString = amount + Common.Localization.Localization.String_FruitSymbol;
                    break;
                case "fruit_l":
                    amount = 50000;
                    amountString = amount + Common.Localization.Localization.String_FruitSymbol;
                    break;
                case "fruit_xl":
                    amount = 400000;
                    amountString = amount + Common.Localization.Localization.String_FruitSymbol;
                    break;
                case "fruit_x2":
                    amountString = "x2";
                    break;
                default:
                    amountString = "NO FRUIT";
                    break;
            }

            PurchaseType purchaseType = data.purchaseType;
            bool active = true;
            Color priceColor = Color.LightGreen;
            Color textColor = Color.Yellow;
            string priceText = Common.Localization.Localization.String_Purchase;

            // Everything is ok, setup the item
            if ((data.purchaseStatus == PurchaseStatus.Purchased) && (purchaseType != PurchaseType.Consumable))
            {
                active = false;
                priceText = Common.Localization.Localization.String_Purchased;
                strippedPriceString = null;
                textColor = Color.White;
                priceColor = Color.Gray;
            }
            item.SetActive(active);
            item.SetPrice(priceText, strippedPriceString, ScreenManager.Font, textColor, priceColor);
            item.SetDescription(priceString, ScreenManager.Font, Color.White);
            item.SetAmount(amountString, ScreenManager.Font, Color.LightGreen, "fruit_cross_ui", Color.White);
            // Currency is read back on PurchaseSucceeded, and StoreId when the row is tapped.
            item.Currency = amount;
            item.StoreId = store;
        }

        private void ProductDataFailed(PurchaseProductData data)
        {
            // Unknown ids are ignored. A known row shows a status text and stays disabled.
            if (_storeItemList.ContainsKey(data.productID) == true)
            {
                UIStoreItem item = _storeItemList[data.productID];
                item.ShowStatusText(true, "Item not available", ScreenManager.Font, Color.LightGray);
                item.SetActive(false);
            }
        }

        /// <summary>
        /// Credits the pending ad reward, then starts and stores the cooldown. _adFruitToGive is
        /// zeroed right after the deposit, so a later AdClosed pays nothing without a new
        /// AdRewarded. OnCancel may exit the screen, but the cooldown is still written, so it holds
        /// when the store is reopened.
        /// </summary>
        private void GiveFruit()
        {
            _stash = _gameState.DepositCurrency(_adFruitToGive);
            _adFruitToGive = 0;
            SendClientEvent(MenuEvent.MenuItem.FruitUpdated);
            if (_stash >= _stashTarget)
            {
                OnCancel();
            }
            // Set new timeflag
            _adExpiryTime = DateTime.Now.AddMinutes(_adFruitMinutes);
            // Written with DateTime.ToString and read back with DateTime.TryParse in
            // CreateFruitAdItem; both use the current culture's format.
            string expiryTimeString = _adExpiryTime.ToString();
            PlatformSupport.Settings.WriteSetting<string>("expirytime_adfruit", expiryTimeString);

            // Example: right after this, the span is about 59 min 58 s, shown as 59 and 58.
            TimeSpan reminingAdTime = _adExpiryTime - DateTime.Now;
            // Update UI
            UIStoreItem adItem = _storeItemList["fruit_ad"];
            adItem.SetDescription(String.Format(Common.Localization.Localization.String_AdsAvailableAfterNN, reminingAdTime.Minutes, reminingAdTime.Seconds), ScreenManager.Font, Color.White);
            adItem.SetPrice(Common.Localization.Localization.String_Free, null, ScreenManager.Font, Color.White, Color.Gray);
            adItem.SetActive(false);
        }

        /// <summary>
        /// Single entry point for purchase manager events. Product data updates rows, purchases
        /// deposit fruit, and restores or consumptions either unlock the multiplier or consume the
        /// item.
        /// </summary>
        private void PurchaseManagerCallback(object sender, PurchaseProductData data)
        {
            switch (data.purchaseEvent)
            {
                case PurchaseEvent.ProductDataReceived:
                    ProductDataReceived(data);
                    break;

                case PurchaseEvent.ProductDataFailed:
                    ProductDataFailed(data);
                    break;

                case PurchaseEvent.PurchaseSucceeded:
                    // Uses the Currency set by ProductDataReceived, so "fruit_x2" and unknown
                    // products deposit 0.
                    int amount = _storeItemList[data.productID].Currency;
                    _stash = _gameState.DepositCurrency(amount);
                    SendClientEvent(MenuEvent.MenuItem.FruitUpdated);
                    if (_stash >= _stashTarget)
                    {
                        OnCancel();
                    }
                    break;

                case PurchaseEvent.RestoreSucceeded:
                case PurchaseEvent.PurchaseConsumed:
                    string id = data.productID;
                    // The multiplier is stored as setting "fruitmultiplier" = 2 and its row is
                    // locked as purchased. Other ids go to ConsumePurchase, except "*".
                    if (id == "fruit_x2")
                    {
                        PlatformSupport.Settings.WriteSetting<int>("fruitmultiplier", 2);
                        UIStoreItem x2Item = _storeItemList["fruit_x2"];
                        x2Item.SetPrice(Common.Localization.Localization.String_Purchased, null, ScreenManager.Font, Color.White, Color.Gray);
                        x2Item.SetActive(false);
                        this.SendClientEvent(MenuEvent.MenuItem.FruitMultiplierUpdated);
                    }
                    else if (id != "*")
                    {
                        _purchaseManager.ConsumePurchase(id, data.eventStoreID);
                    }
                    break;
                default:
                    break;
            }
        }

        private void AdManagerCallback(object sender, AdCallback data)
        {
            // The test uses OR, so every Heyzap event is handled, and so is every interstitial
            // event from any service.
            if ((data.adService == AdServiceID.Heyzap) || (data.adType == AdType.Interstitial))
            {
                switch (data.adStatus)
                {
                    case AdStatus.AdAvailable:
                        break;

                    case AdStatus.AdLoaded:
                    case AdStatus.AdClicked:
                    case AdStatus.AdCompleted:
                        break;

                    case AdStatus.AdOpened:
                        // Saves the current song volume and fades it to 0. It also stops the
                        // screen manager drawing while the ad covers the screen.
                        _songVolume = _audioPolicy.GetSongVolume();
                        _audioPolicy.SetSongVolume(0, 2000);
                        ScreenManager.DisableDraw = true;
                        break;

                    case AdStatus.AdClosed:
                        // Restores volume and drawing. It then pays the reward only if AdRewarded
                        // for "fruit_ad" arrived before the close.
                        _audioPolicy.SetSongVolume(_songVolume, 2000);
                        ScreenManager.DisableDraw = false;
                        if (_adFruitToGive > 0)
                        {
                            GiveFruit();
                        }
                        break;

                    case AdStatus.AdRewarded:
                        if (data.adKey == "fruit_ad")
                        {
                            // Only records the reward. Payment waits for AdClosed, so the deposit
                            // and any screen exit happen after the ad is gone.
                            _adFruitToGive = _adFruitReward;
                        }
                        break;

                    case AdStatus.AdNotSupported:
                        PlatformSupport.InformationDialog.ShowDialog("NO ADS", "There's no ads available at the moment, please try again later", "OK");
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
