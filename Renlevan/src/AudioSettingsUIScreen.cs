/*
 * Builds a settings panel of toggle buttons, one per audio kind, and keeps each button's look in
 * step with the shared audio policy. Each button carries its AudioType in IntData and a base
 * graphic name in StringData. One tap handler reads both, flips that type in the policy, redraws
 * the button and sends SoundsChanged to the client. Cancelling sends Exit to the client before the
 * screen closes.
 */
using System;

using Microsoft.Xna.Framework;
using Renlevan.Common.Localization;

namespace Renlevan
{
    public class AudioSettingsUIScreen : PhoneUIScreen
    {
        private UIGraphicLabelButton _masterButton;
        private UIGraphicLabelButton _songButton;
        private UIGraphicLabelButton _soundButton;
        private UIGraphicLabelButton _voiceButton;
        private UIGraphicLabelButton _vibraButton;

        public AudioSettingsUIScreen(EventHandler<MenuEvent> clientEvent) : base(clientEvent)
        {
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            // The controls are built only on a fresh activation; when the instance is preserved,
            // the controls built earlier are kept.
            if (!instancePreserved)
            {
                UIContainer background = new UIContainer(_contentManager);
                background.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                background.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                // The 464 by 464 framed panel is centred in the root, and the 432 by 432 inner
                // container below is centred in it, leaving 16 pixels on each side.
                background.SetLayout(new Vector2(464, 464), FlowRule.NoFlow);
                background.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                background.DrawRaster = true;
                _UIRoot.AddChild(background);

                SetTitle(Localization.String_Sounds, Color.Teal, background);

                UIContainer container = new UIContainer(_contentManager);
                container.SetLayout(new Vector2(432, 432), FlowRule.NoFlow);
                container.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                container.SetHAlign(HAlignRule.CenterInContainer, background);
                container.SetVAlign(VAlignRule.CenterInContainer, background);
                container.AddTo(background);

                _rotationList.Add(container);

                _masterButton = new UIGraphicLabelButton(_contentManager, Localization.String_AudioMaster, ScreenManager.Font, "sounds_master_on_ui", 1.5f, 1.5f);
                _masterButton.SetHAlign(HAlignRule.CenterInContainer, container);
                // Master sits alone near the top, offset 32 from the top edge; the song, sound and
                // vibration buttons below share the bottom edge at left, centre and right.
                _masterButton.SetVAlign(32, VAlignRule.TopInContainer, container);
                _masterButton.SetClientEvent(AudioButton_Tapped);
                _masterButton.IntData = (int)AudioType.Master;
                // UpdateButtonState appends "_on_ui" or "_off_ui" to this base name, so
                // "sounds_master" becomes "sounds_master_on_ui", the graphic given to the
                // constructor.
                _masterButton.StringData = "sounds_master";
                _masterButton.AddTo(container);
                // Called right after creation so the first look reflects the stored policy, not
                // just the "on" graphic passed to the constructor.
                UpdateButtonState(_masterButton);

                _songButton = new UIGraphicLabelButton(_contentManager, Localization.String_AudioSong, ScreenManager.Font, "sounds_music_on_ui", 1.5f);
                _songButton.SetHAlign(HAlignRule.LeftInContainer, container);
                _songButton.SetVAlign(VAlignRule.BottomInContainer, container);
                _songButton.SetClientEvent(AudioButton_Tapped);
                _songButton.IntData = (int)AudioType.Song;
                _songButton.StringData = "sounds_music";
                _songButton.AddTo(container);
                UpdateButtonState(_songButton);

                _soundButton = new UIGraphicLabelButton(_contentManager, Localization.String_AudioSound, ScreenManager.Font, "sounds_effects_on_ui", 1.5f);
                _soundButton.SetHAlign(HAlignRule.CenterInContainer, container);
                _soundButton.SetVAlign(VAlignRule.BottomInContainer, container);
                _soundButton.SetClientEvent(AudioButton_Tapped);
                _soundButton.IntData = (int)AudioType.Sound;
                _soundButton.StringData = "sounds_effects";
                _soundButton.AddTo(container);
                UpdateButtonState(_soundButton);

                _vibraButton = new UIGraphicLabelButton(_contentManager, Localization.String_AudioVibra, ScreenManager.Font, "sounds_vibra_on_ui", 1.5f);
                _vibraButton.SetHAlign(HAlignRule.RightInContainer, container);
                _vibraButton.SetVAlign(VAlignRule.BottomInContainer, container);
                _vibraButton.SetClientEvent(AudioButton_Tapped);
                _vibraButton.IntData = (int)AudioType.Vibra;
                _vibraButton.StringData = "sounds_vibra";
                _vibraButton.AddTo(container);
                UpdateButtonState(_vibraButton);
            }
        }

        /// <summary>
        /// An enabled type is shown as a recessed button with a white label and the "_on_ui"
        /// graphic. A disabled type is shown bevelled, with a half-transparent label and the
        /// "_off_ui" graphic. The button needs IntData and StringData set as in Activate.
        /// </summary>
        private void UpdateButtonState(UIGraphicLabelButton button)
        {
            AudioType type = (AudioType)button.IntData;

            if (_audioPolicy.IsAudioTypeEnabled(type))
            {
                button.DrawBevelEdge = false;
                button.DrawRecessEdge = true;
                button.SetLabelColor(Color.White);
                button.SetGraphic(button.StringData + "_on_ui");
            }
            else
            {
                button.DrawBevelEdge = true;
                button.DrawRecessEdge = false;
                button.SetLabelColor(Color.White * 0.5f);
                button.SetGraphic(button.StringData + "_off_ui");
            }
        }

        /// <summary>
        /// The sender is cast to UIGraphicLabelButton, so this handler belongs only on such buttons
        /// whose IntData holds an AudioType.
        /// </summary>
        private void AudioButton_Tapped(object sender, UIEvent e)
        {
            UIGraphicLabelButton button = (UIGraphicLabelButton)sender;
            AudioType type = (AudioType)button.IntData;

            // In both directions the click plays while the type is enabled.
            if (_audioPolicy.IsAudioTypeEnabled(type))
            {
                // Play sound BEFORE disabled
                _audioPolicy.PlaySound(_buttonSound, 1.0f, 0.0f, false, true);

                _audioPolicy.DisableAudioType(type);
            }
            else
            {
                _audioPolicy.EnableAudioType(type);

                // Play sound AFTER enabled
                _audioPolicy.PlaySound(_buttonSound, 1.0f, 0.0f, false, true);
            }

            // The look is read back from the policy after the change rather than flipped directly,
            // so it matches whatever state the policy ends in.
            UpdateButtonState(button);
            SendClientEvent(MenuEvent.MenuItem.SoundsChanged);
        }

        protected override void OnCancel()
        {
            base.OnCancel();

            // Exit is sent to the client before the screen leaves.
            SendClientEvent(MenuEvent.MenuItem.Exit);
            ExitScreen();
        }
    }
}
