/*
 * Builds a settings menu of two stacked black tiles, where each row pairs an icon button with a
 * tappable title that runs the same handler. Activate builds the layout once. It picks each
 * button's icon and label from saved settings, the audio policy and the social manager's
 * authentication state. Every tap plays the button sound and pushes a sub-screen whose exit
 * callback is MenuExit. MenuExit re-reads the changed setting to refresh that row, then forwards
 * the item to this screen's own client. A language change re-sets every title and label,
 * recomputes title positions and passes the game culture to the ad manager.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Xna = Microsoft.Xna.Framework;
using Xnag = Microsoft.Xna.Framework.Graphics;
using Xnai = Microsoft.Xna.Framework.Input;

using GameStateManagement;
using PlatformSupport;
using AdManagement;

using Renlevan;
using Renlevan.Common.Localization;

namespace Renlevan
{
	/// <summary>
	/// This implements the settings screen.  It shows two tiles of buttons
	/// for language, controls, sounds, orientation and social services,
	/// each opening its own settings screen.
	/// </summary>
	public class SettingsUIScreen : PhoneUIScreen
	{

		// Text labels.
		private UIText 				_languageTitle;
		/// <summary>
		/// Titles are kept as fields so LanguageChanged can replace their text and recompute their
		/// position inside their tile.
		/// </summary>
		private UIText 				_controlTitle;
		private UIText 				_soundsTitle;
		private UIText				_orientationTitle;
		private UIText 				_socialTitle;

		// Action buttons.
		private UIGraphicLabelButton	_languageButton;
		/// <summary>
		/// Buttons are kept as fields so MenuExit and LanguageChanged can swap their graphic or
		/// label after a sub-screen reports a change.
		/// </summary>
		private UIGraphicLabelButton	_controlButton;
		private UIGraphicLabelButton	_soundsButton;
		private UIGraphicLabelButton	_orientationButton;
		private UIGraphicLabelButton	_socialButton;

		// Tiles.
		private UIContainer 				_settingsContainer1;
		private UIContainer 				_settingsContainer2;

		/// <summary>
		/// The optional social mananger.
		/// </summary>
		private ISocialManager				_socialManager;

		/// <summary>
		/// Ad manager for ad translations.
		/// </summary>
		private IAdManager					_adManager;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="clientEvent"></param>
		public SettingsUIScreen(EventHandler<MenuEvent> clientEvent) : base(clientEvent)
		{


		}

		/// <summary>
		/// When we are first loaded we build the tiles with the settings buttons.
		/// </summary>
		public override void Activate(bool instancePreserved)
		{
			base.Activate(instancePreserved);
			// When instancePreserved is true nothing below runs, so every field here keeps what an
			// earlier activation built; these fields are only assigned inside this block.
			if(!instancePreserved)
			{
				Xna.Game game = GlobalData.RenlevanGame;
				// Services are looked up from the game's service container by type and cast to
				// their interfaces.
				_adManager = (IAdManager)game.Services.GetService(typeof(IAdManager));
				_socialManager = (ISocialManager)game.Services.GetService(typeof(ISocialManager));

				Xnag.SpriteFont font = ScreenManager.Font;

				// Uber container.
				UIContainer UITiles = new UIContainer(_contentManager);
				UITiles.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
				UITiles.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
				// The 432 width leaves 16 on each side of a 400-wide tile (400 + 2 × 16 = 432);
				// the 848 height holds one 400-high tile aligned to the top and one to the bottom,
				// leaving 48 between them.
				UITiles.SetLayout(new Xna.Vector2(432, 848), FlowRule.NoFlow);
				UITiles.SetDefaultSpacing(
					new Xna.Vector2(16, 16), 
					new Xna.Vector2(16, 16));
				UITiles.DrawRaster = true;
				_UIRoot.AddChild(UITiles);

				// Title.
				SetTitle(Localization.String_Settings, Xna.Color.Teal, UITiles);

				// Container 1.
				_settingsContainer1 = new UIContainer(_contentManager);
				_settingsContainer1.SetLayout(new Xna.Vector2(400, 400), FlowRule.NoFlow);
				_settingsContainer1.SetHAlign(HAlignRule.CenterInContainer, UITiles);
				_settingsContainer1.SetVAlign(VAlignRule.TopInContainer, UITiles);
				_settingsContainer1.SetDefaultSpacing(
					new Xna.Vector2(0, 0), 
					new Xna.Vector2(8, 8));
				_settingsContainer1.BackgroundColor = Xna.Color.Black;
				_settingsContainer1.AddTo(UITiles);
				// Both tiles are registered in the inherited _rotationList; the outer container
				// and the title are not.
				_rotationList.Add(_settingsContainer1);

				// Language button.
				string graphicLabelI18n = LocalizationUtils.GetSavedCultureNativeName();
				string graphicIconI18n = LocalizationUtils.GetSavedCultureISOName() + "_ui";
			
				// UILanguageButton is stored in a UIGraphicLabelButton field, so it must derive
				// from that type.
				_languageButton = new UILanguageButton(_contentManager, graphicLabelI18n.ToUpper(), font, graphicIconI18n);
				_languageButton.SetHAlign(HAlignRule.LeftInContainer, _settingsContainer1);
				_languageButton.SetVAlign(VAlignRule.TopInContainer, _settingsContainer1);
				_languageButton.SetClientEvent(LanguageButton_Tapped);
				_languageButton.AddTo(_settingsContainer1);
			
				// Measured once, beside the language button, and reused as the width budget for
				// all five titles in both tiles; DownScaleToFitX is applied with this width.
				float remaingWidth = _settingsContainer1.GetAvailableWidth(_languageButton);
				_languageTitle = new UIText(_contentManager, Localization.String_Language, font, Xna.Color.White);
				// Each title sits to the right of its button with the same top edge, and title and
				// button share one handler, so the whole row responds to a tap.
				_languageTitle.SetHAlign(HAlignRule.RightOfSibling, _languageButton);
				_languageTitle.SetVAlign(VAlignRule.TopOfSibling, _languageButton);
				_languageTitle.SetAvailableWidth(remaingWidth);
				_languageTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_languageTitle.Scale = new Xna.Vector2(1.5f, 1.5f);
				_languageTitle.IsTappable = true;
				_languageTitle.SetClientEvent(LanguageButton_Tapped);
				_languageTitle.AddTo(_settingsContainer1);
			
				// Control button.
				string graphicIcon = null;
				string textLabel = null;
				// Fills both locals from the saved control scheme; the same locals are reused
				// later for the orientation row.
				CurrentControlSchemeIconText(out graphicIcon, out textLabel);
				_controlButton = new UIGraphicLabelButton(_contentManager, textLabel, font, graphicIcon, 1.5f);
				_controlButton.SetHAlign(HAlignRule.LeftInContainer, _settingsContainer1);
				// Rows in the first tile chain downward through BelowSibling: language, then
				// controls, then sounds.
				_controlButton.SetVAlign(VAlignRule.BelowSibling, _languageButton);
				_controlButton.SetClientEvent(ControlButton_Tapped);
				_controlButton.AddTo(_settingsContainer1);
			
				_controlTitle = new UIText(_contentManager, Localization.String_Controls, font, Xna.Color.White);
				_controlTitle.SetHAlign(HAlignRule.RightOfSibling, _controlButton);
				_controlTitle.SetVAlign(VAlignRule.TopOfSibling, _controlButton);
				_controlTitle.SetAvailableWidth(remaingWidth);
				_controlTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_controlTitle.Scale = new Xna.Vector2(1.5f, 1.5f);
				_controlTitle.IsTappable = true;
				_controlTitle.SetClientEvent(ControlButton_Tapped);
				_controlTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_controlTitle.AddTo(_settingsContainer1);

				// Sound/music button.
				_soundsButton = new UIGraphicLabelButton(_contentManager, Localization.String_Sounds, font, "sounds_master_on_ui", 1.5f);
				_soundsButton.SetHAlign(HAlignRule.LeftInContainer, _settingsContainer1);
				_soundsButton.SetVAlign(VAlignRule.BelowSibling, _controlButton);
				_soundsButton.SetClientEvent(SoundsButton_Tapped);
				_soundsButton.AddTo(_settingsContainer1);
			
				// The button starts with the "on" graphic and switches to "off" only when master
				// audio is disabled; MenuExit repeats this check on SoundsChanged.
				if(!_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
				{
					_soundsButton.SetGraphic("sounds_master_off_ui");
				}

				_soundsTitle = new UIText(_contentManager, Localization.String_Sounds, font, Xna.Color.White);
				_soundsTitle.SetHAlign(HAlignRule.RightOfSibling, _soundsButton);
				_soundsTitle.SetVAlign(VAlignRule.TopOfSibling, _soundsButton);
				_soundsTitle.SetAvailableWidth(remaingWidth);
				_soundsTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_soundsTitle.Scale = new Xna.Vector2(1.5f, 1.5f);
				_soundsTitle.IsTappable = true;
				_soundsTitle.SetClientEvent(SoundsButton_Tapped);
				_soundsTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_soundsTitle.AddTo(_settingsContainer1);

				// Container 2.
				_settingsContainer2 = new UIContainer(_contentManager);
				_settingsContainer2.SetLayout(new Xna.Vector2(400, 400), FlowRule.NoFlow);
				_settingsContainer2.SetHAlign(HAlignRule.CenterInContainer, UITiles);
				// The second tile is bottom-aligned in the outer container, mirroring the
				// top-aligned first tile.
				_settingsContainer2.SetVAlign(VAlignRule.BottomInContainer, UITiles);
				_settingsContainer2.SetDefaultSpacing(
					new Xna.Vector2(0, 0), 
					new Xna.Vector2(8, 8));
				_settingsContainer2.BackgroundColor = Xna.Color.Black;
				_settingsContainer2.AddTo(UITiles);
				_rotationList.Add(_settingsContainer2);

				// Orientation button.
				CurrentOrientationIconText(out graphicIcon, out textLabel);
				_orientationButton = new UIGraphicLabelButton(_contentManager, textLabel, font, graphicIcon, 1.5f);
				_orientationButton.SetHAlign(HAlignRule.LeftInContainer, _settingsContainer2);
				_orientationButton.SetVAlign(VAlignRule.TopInContainer, _settingsContainer2);
				_orientationButton.SetClientEvent(OrientationButton_Tapped);
				_orientationButton.AddTo(_settingsContainer2);

				_orientationTitle = new UIText(_contentManager, Localization.String_Orientation, font, Xna.Color.White);
				_orientationTitle.SetHAlign(HAlignRule.RightOfSibling, _orientationButton);
				_orientationTitle.SetVAlign(VAlignRule.TopOfSibling, _orientationButton);
				_orientationTitle.SetAvailableWidth(remaingWidth);
				_orientationTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_orientationTitle.Scale = new Xna.Vector2(1.5f, 1.5f);
				_orientationTitle.IsTappable = true;
				_orientationTitle.SetClientEvent(OrientationButton_Tapped);
				_orientationTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_orientationTitle.AddTo(_settingsContainer2);

				// Social services.
				if(_socialManager.IsAnyServiceAuthenticated())
				{
					// The connected or not-connected choice depends on whether any social service
					// is authenticated; MenuExit and LanguageChanged repeat this test, so all
					// three must stay in step.
					graphicIcon = "friends_connected_ui";
					textLabel = Localization.String_Connected;
				}
				else
				{
					graphicIcon = "friends_notconnected_ui";
					textLabel = Localization.String_NotConnected;
				}
				_socialButton = new UIGraphicLabelButton(_contentManager, textLabel, font, graphicIcon, 1.5f);
				_socialButton.SetHAlign(HAlignRule.LeftInContainer, _settingsContainer2);
				_socialButton.SetVAlign(VAlignRule.BelowSibling, _orientationButton);
				_socialButton.SetClientEvent(SocialButton_Tapped);
				_socialButton.AddTo(_settingsContainer2);

				_socialTitle = new UIText(_contentManager, Localization.String_FriendsMe, font, Xna.Color.White);
				_socialTitle.SetHAlign(HAlignRule.RightOfSibling, _socialButton);
				_socialTitle.SetVAlign(VAlignRule.TopOfSibling, _socialButton);
				_socialTitle.SetAvailableWidth(remaingWidth);
				_socialTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_socialTitle.Scale = new Xna.Vector2(1.5f, 1.5f);
				_socialTitle.IsTappable = true;
				_socialTitle.SetClientEvent(SocialButton_Tapped);
				_socialTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
				_socialTitle.AddTo(_settingsContainer2);
			}
		}

		/// <summary>
		/// Determine the current control scheme.
		/// </summary>
		/// <param name="iconName"></param>
		/// <param name="text"></param>
		private void CurrentControlSchemeIconText(out string iconName, out string text)
		{
			// Control scheme label and icon name.
			SnakeController.Scheme currentScheme = 
				(SnakeController.Scheme)Settings.ReadSetting<int>("controlscheme", 0);

			// The "controlscheme" setting is read as an int (default 0) and cast to the enum; any
			// value matching no case falls to default, giving the tap icon with the Undefined
			// label. Four schemes share control_tap_ui and differ only by label.
			switch (currentScheme)
			{
				case SnakeController.Scheme.TapSnakeHead:
					iconName = "control_tap_ui";
					text = Localization.String_Tap;
					break;
				
				case SnakeController.Scheme.TapSmallDPad:
					iconName = "control_dpad_ui";
					text = Localization.String_SmallDPad;
					break;					

				case SnakeController.Scheme.TapTurn:
					iconName = "control_tap_ui";
					text = Localization.String_Turn;
					break;
				
				case SnakeController.Scheme.TapCorners:
					iconName = "control_tap_ui";
					text = Localization.String_BigDPad;
					break;
				
				case SnakeController.Scheme.Swipe:
					iconName = "control_swipe_ui";
					text = Localization.String_Swipe;
					break;
				
				case SnakeController.Scheme.Tap2Button:
					iconName = "control_2button_ui";
					text = Localization.String_2Button;
					break;
				
				case SnakeController.Scheme.TapCenter:
					iconName = "control_tap_ui";
					text = Localization.String_ControlArmanto;
					break;
				
				default:
					iconName = "control_tap_ui";
					text = Localization.String_Undefined;
					break;
			}
		}
		
		private void CurrentOrientationIconText(out string iconName, out string textLabel)
		{
			// Orientation label and icon name.
			DeviceOrientation currentOrientation = (DeviceOrientation)Settings.ReadSetting<int>("orientation", 0);
			// The "orientation" setting is read as an int (default 0); Unknown, PortraitDown and
			// any unlisted value all show the automatic icon and label.
			switch (currentOrientation)
			{
				case DeviceOrientation.PortraitUp:
					iconName = "orientationportrait_ui";
					textLabel = Localization.String_OrientationPortrait;
					break;
				
				case DeviceOrientation.LandscapeLeft:
					iconName = "orientationleft_ui";
					textLabel = Localization.String_OrientationLeft;
					break;
				
				case DeviceOrientation.LandscapeRight:
					iconName = "orientationright_ui";
					textLabel = Localization.String_OrientationRight;
					break;
				
				case DeviceOrientation.Unknown:
				case DeviceOrientation.PortraitDown:
				default:
					iconName = "orientationauto_ui";
					textLabel = Localization.String_OrientationAuto;
					break;
			}
		}

		/// <summary>
		/// Handle language button being tapped.
		/// </summary>
		protected void LanguageButton_Tapped(object sender, UIEvent e)
		{
			// Each tap handler plays the sound first, then pushes the sub-screen with MenuExit as
			// its client event, so changes made there return through MenuExit.
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new LanguageSettingsUIScreen(MenuExit), ControllingPlayer);
		}

		/// <summary>
		/// Handle control button being tapped.
		/// </summary>
		protected void ControlButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new ControlSettingsUIScreen(MenuExit), ControllingPlayer);
		}

		/// <summary>
		/// Handle sounds button being tapped.
		/// </summary>
		protected void SoundsButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new AudioSettingsUIScreen(MenuExit), ControllingPlayer);
		}

		/// <summary>
		/// Handle orientation button being tapped.
		/// </summary>
		protected void OrientationButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new OrientationSettingsUIScreen(MenuExit), ControllingPlayer);
		}

		/// <summary>
		/// Handle social button being tapped.
		/// </summary>
		protected void SocialButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound(_buttonSound);
			ScreenManager.AddScreen(new SocialSettingsUIScreen(MenuExit), ControllingPlayer);			
		}

		/// <summary>
		/// Handle back key or whatever action represents back.
		/// </summary>
		protected override void OnCancel()
		{
			// Removes this screen, then lets the base class run its own cancel handling.
			ExitScreen();
			base.OnCancel();
		}

		/// <summary>
		/// Observe other screens.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="menuEvent"></param>
		private void MenuExit(object sender, MenuEvent menuEvent)
		{
			// Runs when a pushed sub-screen reports an item; only this screen's copy of the
			// affected row is refreshed, from the stored setting rather than from the event.
			MenuEvent.MenuItem item = menuEvent.GetItem();

			string graphicIcon = null;
			string textLabel = null;
			// Items with no case here are ignored and not forwarded to this screen's client.
			switch(item)
			{
				case MenuEvent.MenuItem.LanguageChanged:
					LanguageChanged();
					// Texts here are refreshed before the item is forwarded to this screen's
					// client.
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.ControlSchemeChanged:
					// The control row reloads both icon and label, since a new scheme can change
					// either.
					CurrentControlSchemeIconText(out graphicIcon, out textLabel);
					_controlButton.SetGraphic(graphicIcon);
					_controlButton.SetLabel(textLabel, Xna.Color.White);
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.ControlDividerChanged:
					// Divider, visibility, D-pad scale and swipe sensitivity change nothing this
					// screen shows, so these items are only forwarded.
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.ControlVisibilityChanged:
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.DPadButtonScaleChanged:
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.SwipeSensitivityChanged:
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.OrientationSettingChanged:
					// Orientation is refreshed like the control row: icon and label are both read
					// again from the saved setting.
					CurrentOrientationIconText(out graphicIcon, out textLabel);
					_orientationButton.SetGraphic(graphicIcon);
					_orientationButton.SetLabel(textLabel, Xna.Color.White);
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.SocialServicesChanged:
					// Authentication is queried again, because the social sub-screen may have
					// connected or disconnected a service.
					if(_socialManager.IsAnyServiceAuthenticated())
					{
						_socialButton.SetGraphic("friends_connected_ui");
						_socialButton.SetLabel(Localization.String_Connected, Xna.Color.White);
					}
					else
					{
						_socialButton.SetGraphic("friends_notconnected_ui");
						_socialButton.SetLabel(Localization.String_NotConnected, Xna.Color.White);
					}
					SendClientEvent(item);
					break;

				case MenuEvent.MenuItem.SoundsChanged:
					// Only the graphic changes here; the label stays String_Sounds whether audio
					// is on or off.
					if(_audioPolicy.IsAudioTypeEnabled(AudioType.Master))
					{
						_soundsButton.SetGraphic("sounds_master_on_ui");
					}
					else
					{
						_soundsButton.SetGraphic("sounds_master_off_ui");
					}
					// Passes the enum value directly instead of item; in this case the two are
					// equal.
					SendClientEvent(MenuEvent.MenuItem.SoundsChanged);
					break;
			}
		}

		/// <summary>
		/// Deal with a new language by updating titles.
		/// </summary>
		private void LanguageChanged()
		{
			string graphicIcon = null;
			string textLabel = null;

			// Update I18n for Ad Network.
			_adManager.SetLocale(LocalizationUtils.GetGameCultureName());

			UpdateTitle(Localization.String_Settings, Xna.Color.Teal);

			_languageTitle.SetText(Localization.String_Language, Xna.Color.White);
			// The draw position is recomputed after each SetText, because the new string can have
			// a different width and scaling within its tile.
			_languageTitle.CalculateDrawPosition(_settingsContainer1, null);

			string graphicLabelI18n = LocalizationUtils.GetSavedCultureNativeName();
			string graphicIconI18n = LocalizationUtils.GetSavedCultureISOName() + "_ui";
			// The language button gets both a new graphic and a new label, since both come from
			// the saved culture.
			_languageButton.SetGraphic(graphicIconI18n);
			_languageButton.SetLabel(graphicLabelI18n.ToUpper(), Xna.Color.White);

			_controlTitle.SetText(Localization.String_Controls, Xna.Color.White);
			_controlTitle.CalculateDrawPosition(_settingsContainer1, null);

			CurrentControlSchemeIconText(out graphicIcon, out textLabel);
			// Only the label is refreshed; the icon depends on the scheme, not the language, so
			// the out value graphicIcon is discarded.
			_controlButton.SetLabel(textLabel, Xna.Color.White);

			_soundsTitle.SetText(Localization.String_Sounds, Xna.Color.White);
			_soundsTitle.CalculateDrawPosition(_settingsContainer1, null);
			// The sounds button label is the same localized string as its title, so both are
			// updated together.
			_soundsButton.SetLabel(Localization.String_Sounds, Xna.Color.White);

			_orientationTitle.SetText(Localization.String_Orientation, Xna.Color.White);
			_orientationTitle.CalculateDrawPosition(_settingsContainer2, null);
			CurrentOrientationIconText(out graphicIcon, out textLabel);
			// As with controls, only the orientation label is reapplied; its icon does not depend
			// on language.
			_orientationButton.SetLabel(textLabel, Xna.Color.White);

			_socialTitle.SetText(Localization.String_FriendsMe, Xna.Color.White);
			_socialTitle.CalculateDrawPosition(_settingsContainer2, null);
			// The social button label is reselected from the current authentication state, because
			// the connected and not-connected texts are both localized.
			if(_socialManager.IsAnyServiceAuthenticated())
			{
				_socialButton.SetLabel(Localization.String_Connected, Xna.Color.White);
			}
			else
			{
				_socialButton.SetLabel(Localization.String_NotConnected, Xna.Color.White);
			}
		}
	}
}
