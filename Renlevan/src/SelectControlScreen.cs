/*
 * Lets the player pick one of three control schemes, each a button that carries its scheme value
 * in IntData and a short description in StringData. A tap writes the "controlscheme" setting at
 * once, notifies the client, shows that button as selected and the other two as unselected,
 * updates the description and enables OK. OK and back both go through OnCancel. Once a choice has
 * been made, OnCancel fills any missing control settings with defaults in one atomic block, plays
 * a sound and closes; with no choice made, it exits the game.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Renlevan.Common;

namespace Renlevan
{
    public class SelectControlScreen : PhoneUIScreen
    {
        /// <summary>
        /// A handle from LoadSound in Activate, played when the screen closes after a selection.
        /// </summary>
        private int _oneTwoThreeSound;

        /// <summary>
        /// Set only in ControlButton_Tapped, and it decides in OnCancel between closing the screen
        /// and exiting the game.
        /// </summary>
        private bool _controlSelected;

        private UIContainer _selectionContainer;
        private UIText _descriptionText;

        private UIGraphicLabelButton _tapControlButton;
        private UIGraphicLabelButton _swipeControlButton;
        private UIGraphicLabelButton _dPadControlButton;
        private UITextButton _okButton;

        public SelectControlScreen()
            : base(null)
        {
            _controlSelected = false;
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);
            if (!instancePreserved)
            {
                UIContainer selectControlContainer = new UIContainer(_contentManager);
                selectControlContainer.SetLayout(new Vector2(464, 464), FlowRule.NoFlow);
                selectControlContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                selectControlContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                selectControlContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                selectControlContainer.DrawRaster = true;
                selectControlContainer.AddTo(_UIRoot);

                SetTitle(Renlevan.Common.Localization.Localization.String_SnakeRewind, Color.Teal, selectControlContainer);

                _selectionContainer = new UIContainer(_contentManager);
                _selectionContainer.SetLayout(new Vector2(432, 432), FlowRule.NoFlow);
                _selectionContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                _selectionContainer.SetHAlign(HAlignRule.CenterInContainer, selectControlContainer);
                _selectionContainer.SetVAlign(VAlignRule.CenterInContainer, selectControlContainer);
                _selectionContainer.AddTo(selectControlContainer);
                _rotationList.Add(_selectionContainer);

                UIText selectControlText = new UIText(_contentManager, Renlevan.Common.Localization.Localization.String_SelectControl, ScreenManager.Font, Color.White);
                selectControlText.SetHAlign(HAlignRule.CenterInContainer, _selectionContainer);
                selectControlText.SetVAlign(8, VAlignRule.TopInContainer, _selectionContainer);
                selectControlText.Scale = new Vector2(1.5f);
                selectControlText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                selectControlText.AddTo(_selectionContainer);

                _tapControlButton = new UIGraphicLabelButton(_contentManager, Renlevan.Common.Localization.Localization.String_Tap, ScreenManager.Font, "control_tap_ui", 1.5f);
                _tapControlButton.SetHAlign(HAlignRule.LeftInContainer, _selectionContainer);
                _tapControlButton.SetVAlign(8, VAlignRule.BelowSibling, selectControlText);
                _tapControlButton.SetClientEvent(ControlButton_Tapped);
                // The IntData values 0, 1 and 5 are written as-is to the "controlscheme" setting
                // when the matching button is tapped.
                _tapControlButton.IntData = 0;
                _tapControlButton.StringData = Renlevan.Common.Localization.Localization.String_TapShortDescription;
                _tapControlButton.AddTo(_selectionContainer);

                _swipeControlButton = new UIGraphicLabelButton(_contentManager, Renlevan.Common.Localization.Localization.String_Swipe, ScreenManager.Font, "control_swipe_ui", 1.5f);
                _swipeControlButton.SetHAlign(HAlignRule.CenterInContainer, _selectionContainer);
                _swipeControlButton.SetVAlign(8, VAlignRule.BelowSibling, selectControlText);
                _swipeControlButton.SetClientEvent(ControlButton_Tapped);
                _swipeControlButton.IntData = 1;
                _swipeControlButton.StringData = Renlevan.Common.Localization.Localization.String_SwipeShortDescription;
                _swipeControlButton.AddTo(_selectionContainer);

                _dPadControlButton = new UIGraphicLabelButton(_contentManager, Renlevan.Common.Localization.Localization.String_SmallDPad, ScreenManager.Font, "control_dpad_ui", 1.5f);
                _dPadControlButton.SetHAlign(HAlignRule.RightInContainer, _selectionContainer);
                _dPadControlButton.SetVAlign(8, VAlignRule.BelowSibling, selectControlText);
                _dPadControlButton.SetClientEvent(ControlButton_Tapped);
                _dPadControlButton.IntData = 5;
                _dPadControlButton.StringData = Renlevan.Common.Localization.Localization.String_SmallDPadShortDescription;
                _dPadControlButton.AddTo(_selectionContainer);

                _descriptionText = new UIText(_contentManager, Renlevan.Common.Localization.Localization.String_MoreControlsInSettings, ScreenManager.Font, Color.LightGray);
                _descriptionText.SetHAlign(HAlignRule.CenterInContainer, _selectionContainer);
                // All three buttons share one row, so anchoring to the tap button places this text
                // below the whole row.
                _descriptionText.SetVAlign(16, VAlignRule.BelowSibling, _tapControlButton);
                _descriptionText.Scale = new Vector2(1);
                _descriptionText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _descriptionText.AddTo(_selectionContainer);

                _okButton = new UITextButton(_contentManager, Renlevan.Common.Localization.Localization.String_OK, ScreenManager.Font, 240, 80, Color.Turquoise, true);
                _okButton.SetHAlign(HAlignRule.CenterInContainer, _selectionContainer);
                _okButton.SetVAlign(VAlignRule.BottomInContainer, _selectionContainer);
                _okButton.SetClientEvent(OkButton_Tapped);
                _okButton.AddTo(_selectionContainer);

                _oneTwoThreeSound = _audioPolicy.LoadSound("onetwothreetechno", true);
            }
        }

        protected void ControlButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
            UIGraphicLabelButton button = (UIGraphicLabelButton)sender;

            // Each button other than the tapped one is unselected before the tapped one is
            // selected, so exactly one shows as selected; tapping the same button again simply
            // reselects it.
            if (button != _tapControlButton)
            {
                UnselectButton(_tapControlButton);
            }
            if (button != _swipeControlButton)
            {
                UnselectButton(_swipeControlButton);
            }
            if (button != _dPadControlButton)
            {
                UnselectButton(_dPadControlButton);
            }

            SelectButton(button);
            // Written on every tap, so the last tap wins; tapping swipe and then the D-pad leaves
            // 5 stored.
            PlatformSupport.Settings.WriteSetting("controlscheme", button.IntData);
            SendClientEvent(MenuEvent.MenuItem.ControlSchemeChanged);

            _descriptionText.SetText(button.StringData, Color.LightGray);
            // The position is recomputed because the new text can change size, and it uses the
            // same container and anchor as when the text was created.
            _descriptionText.CalculateDrawPosition(_selectionContainer, _tapControlButton);

            _controlSelected = true;
            _okButton.Enable(true);
        }

        /// <summary>
        /// The selected look: a recessed edge with the label and graphic at full white.
        /// </summary>
        void SelectButton(UIGraphicLabelButton button)
        {
            button.DrawBevelEdge = false;
            button.DrawRecessEdge = true;
            button.SetLabelColor(Color.White);
            button.SetGraphicColor(Color.White);
        }

        /// <summary>
        /// The unselected look: a beveled edge, the label at half-alpha white and the graphic
        /// tinted gray.
        /// </summary>
        void UnselectButton(UIGraphicLabelButton button)
        {
            button.DrawBevelEdge = true;
            button.DrawRecessEdge = false;
            button.SetLabelColor(Color.White * 0.5f);
            button.SetGraphicColor(Color.Gray);
        }

        protected void OkButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
            // OK reuses OnCancel, so it and a back or cancel follow the same exit path.
            OnCancel();
        }

        protected override void OnCancel()
        {
            if (_controlSelected)
            {
                // Only keys that do not exist yet get defaults, and existing values are left as
                // they are; "controlscheme" has normally been written by a tap already, so its
                // default of 0 applies only if it is absent.
                PlatformSupport.Settings.BeginAtomicSetting();

                if (!PlatformSupport.Settings.ExistsSetting("controlscheme"))
                {
                    PlatformSupport.Settings.WriteAtomicSetting("controlscheme", 0);
                }

                if (!PlatformSupport.Settings.ExistsSetting("controldivider"))
                {
                    PlatformSupport.Settings.WriteAtomicSetting("controldivider", 0);
                }

                if (!PlatformSupport.Settings.ExistsSetting("controlvisibility"))
                {
                    PlatformSupport.Settings.WriteAtomicSetting("controlvisibility", 1);
                }

                PlatformSupport.Settings.EndAtomicSetting();

                // Played before the screen exits.
                _audioPolicy.PlaySound(_oneTwoThreeSound, 1f, 0, false, false);

                base.OnCancel();
                ExitScreen();
            }
            else
            {
                //nobody told us to exit, so we'll take the fall
                ScreenManager.Game.Exit();     
            }
        }
    }
}
