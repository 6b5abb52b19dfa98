/*
 * Lists an automatic option and one button per supported culture. A tap stores or clears the
 * "language" setting, reapplies the language and closes the screen. Each button carries its
 * culture name in CultureID, with the marker "auto" for the automatic choice, and the client is
 * told with LanguageChanged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Microsoft.Xna.Framework;

using Renlevan.Common.Localization;

namespace Renlevan
{
    public class LanguageSettingsUIScreen : PhoneUIScreen
    {
        public LanguageSettingsUIScreen(EventHandler<MenuEvent> clientEvent) : base(clientEvent)
        {
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            if (!instancePreserved)
            {
                UIContainer background = new UIContainer(_contentManager);
                background.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                background.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                // The 448 by 856 frame holds a 416 by 824 grid centred inside it, leaving 16
                // pixels on each side; the buttons flow vertically in that grid.
                background.SetLayout(new Vector2(448, 856), FlowRule.NoFlow);
                background.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
                background.DrawRaster = true;
                _UIRoot.AddChild(background);

                SetTitle(Localization.String_SelectLanguage, Color.Teal, background);

                UIContainer container = new UIContainer(_contentManager);
                container.SetLayout(new Vector2(416, 824), FlowRule.VerticalGridFlow);
                container.SetDefaultSpacing(new Vector2(8, 8), new Vector2(8, 8));
                container.SetHAlign(HAlignRule.CenterInContainer, background);
                container.SetVAlign(VAlignRule.CenterInContainer, background);
                container.BackgroundColor = Color.Black;
                container.VerticalScrollAllowed = false;
                container.DrawRecessEdge = true;
                container.AddTo(background);

                List<CultureInfo> cultureInfos = LocalizationUtils.GetSupportedCultures();

                UILanguageButton button = new UILanguageButton(_contentManager, Localization.String_Automatic, ScreenManager.Font, "auto_ui");
                button.CultureID = "auto";
                button.SetClientEvent(LanguageButton_Tapped);
                button.AddTo(container);
                // Every language button, including this first one, is added to the rotation list
                // individually.
                _rotationList.Add(button);

                foreach (CultureInfo cultureInfo in cultureInfos)
                {
                    // The graphic name is the lowercase two-letter language code plus "_ui", so a
                    // culture named fr-FR uses "fr_ui". The label is the culture's native name.
                    button = new UILanguageButton(_contentManager, LocalizationUtils.GetCultureNativeName(cultureInfo.Name), ScreenManager.Font, cultureInfo.TwoLetterISOLanguageName.ToLower() + "_ui");
                    button.CultureID = cultureInfo.Name;
                    button.SetClientEvent(LanguageButton_Tapped);
                    button.AddTo(container);
                    _rotationList.Add(button);
                }

                // Scrolls the grid 24 pixels down once all buttons are added.
                container.ScrollToY(24);
            }
        }

        protected void LanguageButton_Tapped(object sender, UIEvent e)
        {
            // Play a sound...
            _audioPolicy.PlaySound(_buttonSound, 1.0f, 0.0f, false, true);

            UILanguageButton langButton = (UILanguageButton)sender;

            string cultureID = langButton.CultureID;

            if (cultureID == "auto")
            {
                // Remove the setting, and ApplyLanguageSetting() will determine language based on the phone's OS setting
                PlatformSupport.Settings.RemoveSetting<string>("language");
            }
            else
            {
                // Write the user's selection, which is the CultureID of the culture info (such as en-US)
                PlatformSupport.Settings.WriteSetting<string>("language", cultureID);
            }

            // Applied after the setting is written or removed, so the language picked up is the
            // new selection.
            LocalizationUtils.ApplyLanguageSetting();

            // The client is notified before the screen exits, and both happen on every tap, even
            // when the chosen language is already active.
            SendClientEvent(MenuEvent.MenuItem.LanguageChanged);
            ExitScreen();
        }

        protected override void OnCancel()
        {
            base.OnCancel();
            ExitScreen();
        }
    }
}
