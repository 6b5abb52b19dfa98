/*
 * Builds a modal settings panel of four orientation buttons and shows the one matching
 * _savedOrientation as selected, with the rest unselected. Activate reads the stored "orientation"
 * setting once, builds the panel and styles each button through UpdateButtonState. Each button
 * carries its orientation in IntData, so the single handler Button_Tapped serves all four. A tap
 * on a new orientation updates _savedOrientation, passes it to the sensor manager and restyles the
 * buttons. Every tap, changed or not, reports OrientationSettingChanged through SendClientEvent,
 * and cancelling sends an Exit event before the screen closes.
 */
namespace Renlevan
{
    using System;
    using GameStateManagement;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework;
    using Renlevan.Common.Localization;
    using Renlevan.Common;
    using PlatformSupport;

    public class OrientationSettingsUIScreen : PhoneUIScreen
    {
        // UI elements.
        UIGraphicLabelButton _autoButton = null;
        UIGraphicLabelButton _leftButton = null;
        UIGraphicLabelButton _rightButton = null;
        UIGraphicLabelButton _portraitButton = null;
        /// <summary>
        /// Orientation currently shown as selected. It starts from the stored "orientation"
        /// setting, defaulting to Unknown, which is the value the auto button carries.
        /// </summary>
        DeviceOrientation _savedOrientation;

        public OrientationSettingsUIScreen(EventHandler<MenuEvent> clientEvent) :
            base(clientEvent)
        {
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            // The UI tree is built only on a fresh activation; a preserved activation rebuilds
            // nothing here.
            if (!instancePreserved)
            {
                _sensorManager = (ISensorManager)GlobalData.RenlevanGame.Services.GetService(typeof(ISensorManager));
                // The setting is stored as an int and cast back to the enum, so a missing setting
                // yields DeviceOrientation.Unknown, which is the auto choice.
                _savedOrientation = (DeviceOrientation)PlatformSupport.Settings.ReadSetting<int>("orientation", (int)DeviceOrientation.Unknown);

                // Create main container.
                UIContainer mainContainer = new UIContainer(_contentManager);
                mainContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                mainContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                mainContainer.SetLayout(new Vector2(464.0f, 464.0f), FlowRule.NoFlow);
                mainContainer.SetDefaultSpacing(new Vector2(16.0f, 16.0f),
                    new Vector2(8.0f, 8.0f));
                mainContainer.DrawRaster = true;
                _UIRoot.AddChild(mainContainer);

                // Create a settings title container and layout.
                SetTitle(Localization.String_OrientationTitle, Color.Teal, mainContainer);

                // Create a settings options container and layout.
                UIContainer settingsContainer = new UIContainer(_contentManager);
                settingsContainer.SetLayout(new Vector2(432.0f, 432.0f), FlowRule.NoFlow);
                settingsContainer.SetDefaultSpacing(new Vector2(16.0f, 16.0f),
                    new Vector2(8.0f, 8.0f));
                settingsContainer.SetHAlign(HAlignRule.CenterInContainer, mainContainer);
                settingsContainer.SetVAlign(VAlignRule.CenterInContainer, mainContainer);
                settingsContainer.AddTo(mainContainer);
                _rotationList.Add(settingsContainer);

                // Create the options.

                // Auto.
                _autoButton = new UIGraphicLabelButton(_contentManager, Localization.String_OrientationAuto, ScreenManager.Font, "orientationauto_ui", 1.5f, 1.5f);
                _autoButton.SetHAlign(HAlignRule.CenterInContainer, settingsContainer);
                // Auto sits 32 pixels below the top of the container; the other three buttons
                // share the bottom edge, placed left, center and right.
                _autoButton.SetVAlign(32.0f,
                    VAlignRule.TopInContainer, settingsContainer);
                _autoButton.SetClientEvent(Button_Tapped);
                // IntData is the orientation this button stands for. UpdateButtonState and
                // Button_Tapped both read it back, so this value and the button's label and
                // graphic must agree.
                _autoButton.IntData = (int)DeviceOrientation.Unknown;
                _autoButton.AddTo(settingsContainer);
                UpdateButtonState(_autoButton);

                // Left.
                _leftButton = new UIGraphicLabelButton(_contentManager, Localization.String_OrientationLeft, ScreenManager.Font, "orientationleft_ui", 1.5f);
                _leftButton.SetHAlign(HAlignRule.LeftInContainer, settingsContainer);
                _leftButton.SetVAlign(VAlignRule.BottomInContainer, settingsContainer);
                _leftButton.SetClientEvent(Button_Tapped);
                _leftButton.IntData = (int)DeviceOrientation.LandscapeLeft;
                _leftButton.AddTo(settingsContainer);
                UpdateButtonState(_leftButton);

                // Portrait.
                _portraitButton = new UIGraphicLabelButton(_contentManager, Localization.String_OrientationPortrait, ScreenManager.Font, "orientationportrait_ui", 1.5f);
                _portraitButton.SetHAlign(HAlignRule.CenterInContainer, settingsContainer);
                _portraitButton.SetVAlign(VAlignRule.BottomInContainer, settingsContainer);
                _portraitButton.SetClientEvent(Button_Tapped);
                _portraitButton.IntData = (int)DeviceOrientation.PortraitUp;
                _portraitButton.AddTo(settingsContainer);
                UpdateButtonState(_portraitButton);

                // Right.
                _rightButton = new UIGraphicLabelButton(_contentManager, Localization.String_OrientationRight, ScreenManager.Font, "orientationright_ui", 1.5f);
                _rightButton.SetHAlign(HAlignRule.RightInContainer, settingsContainer);
                _rightButton.SetVAlign(VAlignRule.BottomInContainer, settingsContainer);
                _rightButton.SetClientEvent(Button_Tapped);
                _rightButton.IntData = (int)DeviceOrientation.LandscapeRight;
                _rightButton.AddTo(settingsContainer);
                UpdateButtonState(_rightButton);
            }
        }

        /// <summary>
        /// Selects the button only when its IntData equals _savedOrientation. If the stored setting
        /// holds an orientation none of the four buttons carries, all four end up unselected.
        /// </summary>
        void UpdateButtonState(UIGraphicLabelButton button)
        {
            if (_savedOrientation == (DeviceOrientation)button.IntData)
                SelectButton(button);
            else
                UnselectButton(button);
        }

        void Button_Tapped(object sender, UIEvent e)
        {
            // Which control was pressed?
            UIGraphicLabelButton control = (UIGraphicLabelButton)sender;
            DeviceOrientation orientation = (DeviceOrientation)control.IntData;
            // Re-tapping the already selected button skips the sensor call and the restyle, but
            // the client event below is still sent.
            if (_savedOrientation != orientation)
            {
                _savedOrientation = orientation;
                _sensorManager.SetOrientation(orientation, true);
                // Every button except the tapped one is unselected, then the tapped one is
                // selected, so exactly one button shows as selected afterwards.
                if (control != _autoButton)
                    UnselectButton(_autoButton);
                if (control != _leftButton)
                    UnselectButton(_leftButton);
                if (control != _portraitButton)
                    UnselectButton(_portraitButton);
                if (control != _rightButton)
                    UnselectButton(_rightButton);
                SelectButton(control);
            }

            SendClientEvent(MenuEvent.MenuItem.OrientationSettingChanged);
        }

        /// <summary>
        /// Selected look: recessed edge with a full-white label and graphic, the opposite of
        /// UnselectButton.
        /// </summary>
        private void SelectButton(UIGraphicLabelButton button)
        {
            button.DrawBevelEdge = false;
            button.DrawRecessEdge = true;
            button.SetLabelColor(Color.White);
            button.SetGraphicColor(Color.White);
        }

        private void UnselectButton(UIGraphicLabelButton button)
        {
            button.DrawBevelEdge = true;
            button.DrawRecessEdge = false;
            // Color.White * .5f scales every channel, alpha included, by half, giving a dimmed
            // label; the graphic is tinted gray.
            button.SetLabelColor(Color.White * .5f);
            button.SetGraphicColor(Color.Gray);
        }

        protected override void OnCancel()
        {
            base.OnCancel();

            // Send a dummy reply back to help manage focus because the options dialog is modal.
            SendClientEvent(MenuEvent.MenuItem.Exit);
            ExitScreen();
        }
    }
}
