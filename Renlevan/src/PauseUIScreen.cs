/*
 * Builds the in-game pause dialog: a centered panel with a title, the mission summary for the last
 * unlocked level, and a bottom row of three buttons for ending the game, opening settings and
 * toggling master sound. All lookups and layout happen in Activate, and only for a fresh instance.
 * Button taps and cancel report the player's choice to this screen's client through
 * SendClientEvent, as Exit or Resume. The settings screen is opened with MenuExit as its callback,
 * which forwards control-setting changes outward and refreshes the sound icon and the localized
 * labels in place.
 */
using System;
using Microsoft.Xna.Framework;

namespace Renlevan
{
    public class PauseUIScreen : PhoneUIScreen
    {
        /// <summary>
        /// Fetched from the game's service container in Activate, so this stays null until the
        /// first non-preserved activation.
        /// </summary>
        private ILevelManager _levelManager;
        private IGameState _gameState;

        /// <summary>
        /// The buttons are kept as fields, not locals, so that MenuExit can later swap the sound
        /// graphic and relabel all three buttons when the language changes.
        /// </summary>
        private UIGraphicLabelButton _exitButton;
        private UIGraphicLabelButton _settingsButton;
        private UIGraphicLabelButton _soundsButton;

        /// <summary>
        /// Held so that MenuExit can ask it to refresh its text after a language change.
        /// </summary>
        UIMissionContainer _missionContainer;

        public PauseUIScreen()
            : base(null)
        {
            // A zero off-transition makes the screen disappear at once when ExitScreen is called,
            // with no fade-out.
            TransitionOffTime = TimeSpan.FromSeconds(0);
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            // A preserved instance skips this whole block, so the fields and controls are created
            // only when the screen is built fresh.
            if (!instancePreserved)
            {
                _levelManager = (ILevelManager)(PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof(ILevelManager)));
                _gameState = (IGameState)(PlatformSupport.GlobalData.RenlevanGame.Services.GetService(typeof(IGameState)));

                UIContainer pauseUIContainer = new UIContainer(_contentManager);
                // A 432 by 568 panel using NoFlow, so each child is placed by its own alignment
                // rules rather than being flowed in order.
                pauseUIContainer.SetLayout(new Vector2(432, 568), FlowRule.NoFlow);
                pauseUIContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                pauseUIContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                pauseUIContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                pauseUIContainer.DrawRaster = true;
                _UIRoot.AddChild(pauseUIContainer);

                SetTitle(Renlevan.Common.Localization.Localization.String_GamePaused, Color.Teal, pauseUIContainer);

                // The summary shown is for the level returned by GetLastUnlockedLevel at the
                // moment the screen is built.
                _missionContainer = new UIMissionContainer(_contentManager, ScreenManager.Font, _gameState.GetLastUnlockedLevel(), true, null);
                _missionContainer.SetHAlign(HAlignRule.CenterInContainer, pauseUIContainer);
                _missionContainer.SetVAlign(VAlignRule.TopInContainer, pauseUIContainer);
                _missionContainer.AddTo(pauseUIContainer);
                _rotationList.Add(_missionContainer);

                _missionContainer.ShowAutoDescriptionWithoutAction();

                // All three buttons align to the bottom of the panel and differ only in horizontal
                // rule (left, center, right), so they form a single row.
                _exitButton = new UIGraphicLabelButton(_contentManager, Renlevan.Common.Localization.Localization.String_EndGame, ScreenManager.Font, "exit_ui", 1.5f);
                _exitButton.SetHAlign(HAlignRule.LeftInContainer, pauseUIContainer);
                _exitButton.SetVAlign(VAlignRule.BottomInContainer, pauseUIContainer);
                _exitButton.SetClientEvent(ExitButton_Tapped);
                _exitButton.AddTo(pauseUIContainer);
                _rotationList.Add(_exitButton);

                _settingsButton = new UIGraphicLabelButton(_contentManager, Renlevan.Common.Localization.Localization.String_Settings, ScreenManager.Font, "settings_ui", 1.5f);
                _settingsButton.SetHAlign(HAlignRule.CenterInContainer, pauseUIContainer);
                _settingsButton.SetVAlign(VAlignRule.BottomInContainer, pauseUIContainer);
                _settingsButton.SetClientEvent(SettingsButton_Tapped);
                _settingsButton.AddTo(pauseUIContainer);
                _rotationList.Add(_settingsButton);

                _soundsButton = new UIGraphicLabelButton(_contentManager, Renlevan.Common.Localization.Localization.String_Sounds, ScreenManager.Font, "sounds_master_on_ui", 1.5f);
                _soundsButton.SetHAlign(HAlignRule.RightInContainer, pauseUIContainer);
                _soundsButton.SetVAlign(VAlignRule.BottomInContainer, pauseUIContainer);
                _soundsButton.SetClientEvent(SoundsButton_Tapped);
                _soundsButton.AddTo(pauseUIContainer);
                // The button is created with the "on" graphic and switched here when master audio
                // is off, so its icon matches the current policy as soon as the screen opens.
                if (!_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
                {
                    _soundsButton.SetGraphic("sounds_master_off_ui");
                }
                _rotationList.Add(_soundsButton);
            }
        }

        /// <summary>
        /// Plays the click, then takes the same path as a back or cancel, so the client receives
        /// Resume.
        /// </summary>
        protected void ResumeButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
            OnCancel();
        }

        protected void SettingsButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
            // The settings screen is pushed on top of this one, and its events come back through
            // MenuExit.
            ScreenManager.AddScreen(new SettingsUIScreen(MenuExit), ControllingPlayer);
        }

        protected void SoundsButton_Tapped(object sender, UIEvent e)
        {
            // The click is played before disabling audio and after re-enabling it, so it is heard
            // in both directions; the icon always shows the state the tap switches to.
            if (_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
            {
                _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
                _soundsButton.SetGraphic("sounds_master_off_ui");
                _audioPolicy.DisableAudioType(AudioType.Master);
            }
            else
            {
                _soundsButton.SetGraphic("sounds_master_on_ui");
                _audioPolicy.EnableAudioType(AudioType.Master);
                _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);
            }
        }
        
        protected void ExitButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f, 0, false, true);

            // The client is told Exit before this screen removes itself.
            SendClientEvent(MenuEvent.MenuItem.Exit);
            ExitScreen();
        }

        protected override void OnCancel()
        {
            // Resume is sent first, then the base cancel handling runs and the screen closes.
            SendClientEvent(MenuEvent.MenuItem.Resume);

            base.OnCancel();
            ExitScreen();
        }

        void MenuExit(object sender, MenuEvent menuEvent)
        {
            // Five control-related items are passed unchanged to this screen's client,
            // SoundsChanged re-syncs the sound icon, and LanguageChanged reloads the text; any
            // other item is ignored.
            MenuEvent.MenuItem item = menuEvent.GetItem();
            switch (item)
            {
                case MenuEvent.MenuItem.ControlSchemeChanged:
                    {
                        SendClientEvent(item);
                        break;
                    }
                    case MenuEvent.MenuItem.ControlDividerChanged:
                {
                        SendClientEvent(item);
                        break;
                    }
                    case MenuEvent.MenuItem.ControlVisibilityChanged:
                {
                    SendClientEvent(item);
                    break;
                }
                case MenuEvent.MenuItem.DPadButtonScaleChanged:
                    {
                        SendClientEvent(item);
                        break;
                    }
                    case MenuEvent.MenuItem.SwipeSensitivityChanged:
                    {
                        SendClientEvent(item);
                        break;
                    }
                    // The settings screen may have toggled master audio, so the icon is derived
                    // again from the policy rather than flipped.
                    case MenuEvent.MenuItem.SoundsChanged:
                    {
                        if (!_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
                        {
                            _soundsButton.SetGraphic("sounds_master_off_ui");
                        }
                        else
                        {
                            _soundsButton.SetGraphic("sounds_master_on_ui");
                        }
                        break;
                    }
                    // Every visible string is read again from Localization, so the new language
                    // shows up without rebuilding the layout.
                    case MenuEvent.MenuItem.LanguageChanged:
                    {
                        _missionContainer.LanguageChanged();
                        UpdateTitle(Renlevan.Common.Localization.Localization.String_GamePaused, Color.Teal);
                        _exitButton.SetLabel(Renlevan.Common.Localization.Localization.String_EndGame, Color.White);
                        _settingsButton.SetLabel(Renlevan.Common.Localization.Localization.String_Settings, Color.White);
                        _soundsButton.SetLabel(Renlevan.Common.Localization.Localization.String_Sounds, Color.White);
                        break;
                    }
                }
        }
    }
}
