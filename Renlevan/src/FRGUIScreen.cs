/*
 * Shows a reward panel with a logo, a description and a button offering a stored amount of fruit,
 * and pays that amount into the game state when the screen is left. The amount is read from the
 * "frg" setting at construction, and Activate looks up IGameState from the game's services.
 * OnCancel, reached by back or by the reward button, deposits the amount once, clears the setting
 * and notifies the client with FruitUpdated.
 */
using Microsoft.Xna.Framework;

using Renlevan.Common.Localization;

namespace Renlevan
{
    public class FRGUIScreen : PhoneUIScreen
    {
        private IGameState _gameState;
        private int _rewardAmount;

        private UIContainer _mainContainer;
        private UITextButton _rewardButton;

        private UIContainer _rotationContainer;
        private UIContainer _adContainer;

        private UIAnimation _defaultGraphic;
        private UIText _defaultText;

        /// <summary>
        /// A null client event handler is passed to the base. A missing "frg" setting yields 0,
        /// which OnCancel treats as nothing to pay.
        /// </summary>
        public FRGUIScreen() : base(null)
        {
            _rewardAmount = PlatformSupport.Settings.ReadSetting<int>("frg", 0);
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            if (!instancePreserved)
            {
                // We need the game state to deposit the reward
                Game renlevan = PlatformSupport.GlobalData.RenlevanGame;
                // OnCancel calls DepositCurrency on this field, so Activate must have run before a
                // positive reward can be paid.
                _gameState = (IGameState)renlevan.Services.GetService(typeof(IGameState));

                _mainContainer = new UIContainer(_contentManager);
                _mainContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                _mainContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                _mainContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                _mainContainer.SetLayout(new Vector2(432, 432), FlowRule.NoFlow);
                _mainContainer.DrawRaster = true;
                _mainContainer.AddTo(_UIRoot);

                SetTitle(Localization.String_FRGTitle, Color.Teal, _mainContainer);

                _rotationContainer = new UIContainer(_contentManager);
                _rotationContainer.SetLayout(new Vector2(400, 400), FlowRule.NoFlow);
                _rotationContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(0, 8));
                _rotationContainer.SetHAlign(HAlignRule.CenterInContainer, _mainContainer);
                _rotationContainer.SetVAlign(VAlignRule.CenterInContainer, _mainContainer);
                _rotationContainer.BackgroundColor = Color.Transparent;
                _rotationContainer.AddTo(_mainContainer);
                // Only the inner rotation container goes into the base screen's rotation list; the
                // ad panel and the reward button are its children.
                _rotationList.Add(_rotationContainer);

                _adContainer = new UIContainer(_contentManager);
                _adContainer.SetLayout(new Vector2(400, 312), FlowRule.NoFlow);
                _adContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(8, 8));
                _adContainer.SetHAlign(HAlignRule.CenterInContainer, _rotationContainer);
                _adContainer.SetVAlign(VAlignRule.TopInContainer, _rotationContainer);
                _adContainer.BackgroundColor = Color.Black;
                _adContainer.DrawRecessEdge = true;
                _adContainer.AddTo(_rotationContainer);

                _defaultGraphic = new UIAnimation(_contentManager);
                _defaultGraphic.SetAnimName("ui", "logo_renlevan", Color.White);
                _defaultGraphic.Scale = new Vector2(1.0f);
                _defaultGraphic.SetHAlign(HAlignRule.CenterInContainer, _adContainer);
                _defaultGraphic.SetVAlign(-32, VAlignRule.CenterInContainer, _adContainer);
                _defaultGraphic.Scale = new Vector2(1.3f);
                // Index 0 puts the logo first among the ad panel's children, and the description
                // below is aligned beneath it as its sibling.
                _adContainer.AddChild(_defaultGraphic, 0);

                _defaultText = new UIText(_contentManager, Localization.String_FRGDescription, ScreenManager.Font, Color.White);
                _defaultText.SetHAlign(HAlignRule.CenterInContainer, _adContainer);
                _defaultText.SetVAlign(VAlignRule.BelowSibling, _defaultGraphic);
                _defaultText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _defaultText.Scale = new Vector2(1.5f);
                _defaultText.AddTo(_adContainer);



                // The label is formatted from the amount read at construction; for example, an
                // amount of 5 fills 5 into String_GetNFruit.
                _rewardButton = new UITextButton(_contentManager, string.Format(Localization.String_GetNFruit, _rewardAmount), ScreenManager.Font, 400, 80, Color.Turquoise, true);
                _rewardButton.SetHAlign(HAlignRule.LeftInContainer, _rotationContainer);
                _rewardButton.SetVAlign(VAlignRule.BottomInContainer, _rotationContainer);
                _rewardButton.SetClientEvent(RewardButton_Tapped);
                _rewardButton.AddTo(_rotationContainer);
            }
        }

        protected override void OnCancel()
        {
            // After depositing, the amount is zeroed and the setting removed, so a later OnCancel,
            // or a new screen reading the same setting, pays nothing again.
            if(_rewardAmount > 0)
            {
                _gameState.DepositCurrency(_rewardAmount);
                PlatformSupport.Settings.RemoveSetting<int>("frg");
                _rewardAmount = 0;

                SendClientEvent(MenuEvent.MenuItem.FruitUpdated);
            }

            // The reward is settled before the base cancel logic runs and before the screen exits.
            base.OnCancel();

            ExitScreen();
        }

        protected void RewardButton_Tapped(object sender, UIEvent e)
        {
            // Just run the cancel button code...
            OnCancel();
        }
    }
}
