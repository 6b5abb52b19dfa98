/*
 * A 384x168 store tile that shows a product's description, an amount graphic with text, and a
 * purchase button, or a spinner or status text in their place. Each Set method hides the spinner,
 * creates its child on the first call and updates it in place on later calls. Every tappable child
 * reports to PurchaseButton_Tapped, which passes the tap to the client handler only while the item
 * is active. The public fields hold product data and are not read here.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using PurchaseManagement;

namespace Renlevan
{
    internal class UIStoreItem : UIContainer
    {
        public int Currency;
        public string ProductId = String.Empty;
        public float Price;
        public PurchaseServiceId StoreId;

        public bool IsActive
        {
            get { return _active; }
        }

        /// <summary>
        /// Starts true but is overwritten by the constructor's argument.
        /// </summary>
        private bool _active = true;

        private EventHandler<UIEvent> _clientEvent;

        private UISpinner _spinner;
        private UIText _statusText;
        private UIText _descriptionText;
        private UIAnimation _amountGraphic;
        private UIText _amountText;
        private UIPurchaseButton _purchaseButton;

        public UIStoreItem(ContentManager contentManager, string productId, bool active, EventHandler<UIEvent> clientEvent)
            : base(contentManager)
        {
            ProductId = productId;
            _active = active;
            _clientEvent = clientEvent;

            SetSize(new Vector2(384, 168));
            SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));

            // The bevel edge shows only while active; SetActive keeps the two matched.
            DrawBevelEdge = _active;
        }

        public void SetDescription(string descriptionText, SpriteFont descriptionFont, Color descriptionColor)
        {
            ShowSpinner(false);

            if (_descriptionText == null)
            {
                // Placed at the container's top left, with its text split into lines.
                _descriptionText = new UIText(_contentManager, descriptionText, descriptionFont, descriptionColor);
                _descriptionText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _descriptionText.Scale = new Vector2(1);
                _descriptionText.SetHAlign(HAlignRule.LeftInContainer, this);
                _descriptionText.SetVAlign(VAlignRule.TopInContainer, this);
                _descriptionText.SetClientEvent(PurchaseButton_Tapped);
                _descriptionText.IsTappable = _active;
                _descriptionText.AddTo(this);
            }
            else
            {
                _descriptionText.SetText(descriptionText, descriptionColor);
                _descriptionText.SetFont(descriptionFont);
                // Recalculated with no previous child after the text and font change, so the
                // layout follows the new text.
                _descriptionText.CalculateDrawPosition(this, null);
            }
        }

        public void SetAmount(string amountText, SpriteFont amountFont, Color amountColor, string amountGraphicKey, Color amountGraphicColor)
        {
            ShowSpinner(false);

            if (_amountGraphic == null)
            {
                _amountGraphic = new UIAnimation(_contentManager);
                _amountGraphic.SetAnimName("ui", amountGraphicKey, amountGraphicColor);
                _amountGraphic.SetHAlign(-18f, HAlignRule.RightInContainer, this);
                _amountGraphic.SetVAlign(-10f, VAlignRule.BottomInContainer, this);
                _amountGraphic.Scale = new Vector2(1.5f);
                ((UIComponent)_amountGraphic).SetClientEvent(PurchaseButton_Tapped);
                // Tappability is fixed from the active flag when the child is created. SetActive
                // does not change it, but PurchaseButton_Tapped ignores taps while the item is
                // inactive.
                _amountGraphic.IsTappable = _active;
                _amountGraphic.AddTo(this);
            }
            else
            {
                _amountGraphic.SetAnimName("ui", amountGraphicKey, amountGraphicColor);
                _amountGraphic.CalculateDrawPosition(this, null);
            }

            // Created after the graphic because its horizontal alignment centres on the graphic,
            // which must already exist.
            if (_amountText == null)
            {
                _amountText = new UIText(_contentManager, amountText, amountFont, amountColor);
                _amountText.Scale = new Vector2(1.5f);
                _amountText.SetHAlign(HAlignRule.CenterOfSibling, _amountGraphic);
                _amountText.SetVAlign(VAlignRule.BottomInContainer, this);
                // Given 150 as its available width and laid out with DownScaleToFitX at scale 1.5.
                _amountText.SetAvailableWidth(150);
                _amountText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _amountText.SetClientEvent(PurchaseButton_Tapped);
                _amountText.IsTappable = _active;
                _amountText.AddTo(this);
            }
            else
            {
                _amountText.SetText(amountText, amountColor);
                _amountText.SetFont(amountFont);
            }
        }

        public void SetPrice(string purchaseText, string priceText, SpriteFont priceFont, Color priceColor, Color buttonColor)
        {
            ShowSpinner(false);

            if (_purchaseButton == null)
            {
                _purchaseButton = new UIPurchaseButton(_contentManager, purchaseText, priceText, priceFont, 172, buttonColor, Color.White, priceColor, true);
                _purchaseButton.SetHAlign(HAlignRule.LeftInContainer, this);
                _purchaseButton.SetVAlign(VAlignRule.BottomInContainer, this);
                _purchaseButton.SetClientEvent(PurchaseButton_Tapped);
                _purchaseButton.IsTappable = _active;
                _purchaseButton.DrawBevelEdge = _active;
                _purchaseButton.AddTo(this);
            }
            else
            {
                // An existing button is updated through its setters; its tappability and bevel
                // stay as they were at creation.
                _purchaseButton.SetPrice(priceText, priceColor);
                _purchaseButton.SetButtonColor(buttonColor);
                _purchaseButton.SetLabel(purchaseText, priceColor);
            }
        }

        public void ShowSpinner(bool show)
        {
            if (show)
            {
                // Clears every child first so the spinner appears alone.
                RemoveAllChildren(false);
                if (_spinner == null)
                {
                    _spinner = new UISpinner(_contentManager, Vector2.One);
                    _spinner.SetHAlign(HAlignRule.CenterInContainer, this);
                    _spinner.SetVAlign(VAlignRule.CenterInContainer, this);
                    _spinner.AddTo(this);
                }
            }
            else
            {
                if (_spinner != null)
                {
                    RemoveChild(_spinner);
                    // Nulled after removal so the next show creates a new spinner.
                    _spinner = null;
                }
            }
        }

        public void ShowStatusText(bool show, string text, SpriteFont font, Color color)
        {
            if (show)
            {
                RemoveAllChildren(false);
                if (_statusText == null)
                {
                    _statusText = new UIText(_contentManager, text, font, color);
                    _statusText.SetHAlign(HAlignRule.CenterInContainer, this);
                    _statusText.SetVAlign(VAlignRule.CenterInContainer, this);
                    _statusText.SetTextLayout(UIText.UITextLayout.SplitLines);
                    _statusText.AddTo(this);
                }
            }
            else
            {
                if (_statusText != null)
                {
                    RemoveChild(_statusText);
                    // Nulled after removal so the next show creates new status text with the given
                    // text, font and color.
                    _statusText = null;
                }
            }
        }

        public void SetActive(bool active)
        {
            _active = active;
            DrawBevelEdge = _active;
            // Inactive items draw at half effect alpha.
            _effectAlpha = active ? 1 : 0.5f;
        }

        public void PurchaseButton_Tapped(object sender, UIEvent clientEvent)
        {
            // Passes the child's event on with this item as the sender.
            if (_clientEvent != null && _active)
                _clientEvent(this, clientEvent);
        }
    }
}
