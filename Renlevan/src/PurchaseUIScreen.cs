/*
 * Shows a confirmation dialog for buying an item priced in the game's currency, with the item's
 * graphic, a description, and purchase and cancel buttons. The caller supplies the text, price and
 * graphic to the constructor, and Activate reads the current balance from IGameState and builds
 * the layout. A purchase tap confirms with PurchaseConfirmed and closes, or, when the price is
 * more than the balance, opens StashUIScreen. That screen's events come back through MenuExit,
 * which refreshes the balance and forwards them to the client. Cancel sends Cancel and closes.
 */
using System;
using Microsoft.Xna.Framework;

namespace Renlevan
{
    public class PurchaseUIScreen : PhoneUIScreen
    {
        private IGameState _gameState;
        private string _buttonText;
        private int _price;
        private string _description;
        /// <summary>
        /// A snapshot of the balance, taken in Activate and refreshed on FruitUpdated;
        /// PurchaseButton_Tapped compares the price against it.
        /// </summary>
        private int _stash;
        private string _spriteSheetName;
        private string _graphicName;
        private Vector2 _graphicScale = Vector2.One;

        /// <summary>
        /// Only the display values are stored here; the balance and the services are not read until
        /// Activate.
        /// </summary>
        public PurchaseUIScreen(EventHandler<MenuEvent> clientEvent, string buttonText, int price, string description, string spriteSheetName, string graphicName, Vector2 graphicScale, int timeout) 
            : base(clientEvent)
        {
            _buttonText = buttonText;
            _price = price;
            _description = description;
            _spriteSheetName = spriteSheetName;
            _graphicName = graphicName;
            _graphicScale = graphicScale;
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            if (!instancePreserved)
            {
                Game game = PlatformSupport.GlobalData.RenlevanGame;
                _gameState = (IGameState)(game.Services.GetService(typeof(IGameState)));
                // This is read once per fresh build, so a balance change made elsewhere is seen
                // only through the FruitUpdated path in MenuExit.
                _stash = _gameState.GetCurrencyBalance();

                UIContainer rootContainer = new UIContainer(_contentManager);
                rootContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                rootContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                rootContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                // An outer 432 by 432 panel holds the title, and a transparent 400 by 400
                // container inside it holds the actual content.
                rootContainer.SetLayout(new Vector2(432, 432), FlowRule.NoFlow);
                rootContainer.DrawRaster = true;
                rootContainer.AddTo(_UIRoot);

                SetTitle(Renlevan.Common.Localization.Localization.String_ConfirmPurchase, Color.Teal, rootContainer);

                UIContainer mainPurchaseUIContainer = new UIContainer(_contentManager);
                mainPurchaseUIContainer.SetLayout(new Vector2(400, 400), FlowRule.NoFlow);
                mainPurchaseUIContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(8, 8));
                mainPurchaseUIContainer.SetHAlign(HAlignRule.CenterInContainer, rootContainer);
                mainPurchaseUIContainer.SetVAlign(VAlignRule.CenterInContainer, rootContainer);
                mainPurchaseUIContainer.BackgroundColor = Color.Transparent;
                mainPurchaseUIContainer.AddTo(rootContainer);
                _rotationList.Add(mainPurchaseUIContainer);

                UITextButton cancelButton = new UITextButton(_contentManager, Renlevan.Common.Localization.Localization.String_Cancel, ScreenManager.Font, 196, 80, new Color(255, 100, 100), true);
                cancelButton.SetHAlign(HAlignRule.RightInContainer, mainPurchaseUIContainer);
                cancelButton.SetVAlign(VAlignRule.BottomInContainer, mainPurchaseUIContainer);
                cancelButton.SetClientEvent(CancelButton_Tapped);
                cancelButton.AddTo(mainPurchaseUIContainer);

                // The price label is the number followed by the localized currency symbol; for
                // example, a price of 50 shows as "50" plus that symbol.
                UIPurchaseButton purchaseButton = new UIPurchaseButton(_contentManager, _buttonText, _price.ToString() + Renlevan.Common.Localization.Localization.String_FruitSymbol, ScreenManager.Font, 196, Color.LightGreen, Color.White, Color.LightGreen, true);
                purchaseButton.SetHAlign(HAlignRule.LeftInContainer, mainPurchaseUIContainer);
                purchaseButton.SetVAlign(VAlignRule.BottomInContainer, mainPurchaseUIContainer);
                purchaseButton.SetClientEvent(PurchaseButton_Tapped);
                purchaseButton.AddTo(mainPurchaseUIContainer);
                
                UIContainer descriptionContainer = new UIContainer(_contentManager);
                // Sized from the inner container's available height measured against cancelButton,
                // which is why it is created after the buttons.
                descriptionContainer.SetSize(new Vector2(400, mainPurchaseUIContainer.GetAvailableHeight(null, cancelButton)));  
                descriptionContainer.SetHAlign(HAlignRule.CenterInContainer, mainPurchaseUIContainer);
                descriptionContainer.SetVAlign(VAlignRule.TopInContainer, mainPurchaseUIContainer);
                descriptionContainer.AddTo(mainPurchaseUIContainer);

                UIAnimation graphic = new UIAnimation(_contentManager);
                graphic.SetAnimName("ui", _graphicName);
                graphic.Scale = _graphicScale;
                graphic.SetHAlign(HAlignRule.CenterInContainer, mainPurchaseUIContainer);
                // The item graphic sits 32 units below the top of the inner container, and the
                // description flows below it.
                graphic.SetVAlign(32f, VAlignRule.TopInContainer, mainPurchaseUIContainer);
                graphic.AddTo(mainPurchaseUIContainer);

                UIText descriptionText = new UIText(_contentManager, _description, ScreenManager.Font, Color.White);
                // The text wraps (SplitLines) within the container's available width minus 32,
                // which keeps it clear of the edges.
                descriptionText.SetAvailableWidth(mainPurchaseUIContainer.GetAvailableWidth(null, null) - 32);
                descriptionText.SetHAlign(HAlignRule.CenterInContainer, mainPurchaseUIContainer);
                descriptionText.SetVAlign(VAlignRule.BelowSibling, graphic);
                descriptionText.SetTextLayout(UIText.UITextLayout.SplitLines);
                descriptionText.Scale = new Vector2(1);
                descriptionText.AddTo(mainPurchaseUIContainer);
            }
        }

        protected override void OnCancel()
        {
            base.OnCancel();
            // Unlike the pause screen, the base cancel handling runs here before Cancel is sent to
            // the client.
            SendClientEvent(MenuEvent.MenuItem.Cancel);
            ExitScreen();
        }

        protected void CancelButton_Tapped(object sender, UIEvent e)
        {
            OnCancel();
        }

        protected void PurchaseButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
            // A price equal to the balance passes. With a price of 120 and a balance of 80, the
            // stash screen opens; with a price of 80 and a balance of 80, the purchase is
            // confirmed.
            if (_price > _stash)
            {
                // No event is sent and this dialog stays open, so the player can top up and then
                // tap purchase again.
                ScreenManager.AddScreen(new StashUIScreen(MenuExit, _price), ControllingPlayer);
            }
            else
            {
                SendClientEvent(MenuEvent.MenuItem.PurchaseConfirmed);
                ExitScreen();
            }
        }

        void MenuExit(object sender, MenuEvent menuEvent)
        {
            MenuEvent.MenuItem item = menuEvent.GetItem();
            switch (item)
            {
                case MenuEvent.MenuItem.FruitUpdated:
                    {
                        // The balance is read again, so the next purchase tap compares against the
                        // updated amount, then the event is passed on.
                        _stash = _gameState.GetCurrencyBalance();
                        SendClientEvent(item);
                        break;
                    }
                // Forwarded as-is; the stored balance is not re-read for this item.
                case MenuEvent.MenuItem.FruitMultiplierUpdated:
                    {
                        SendClientEvent(item);
                        break;
                    }
            }
        }
    }
}
