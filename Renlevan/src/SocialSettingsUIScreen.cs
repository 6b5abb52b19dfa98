/*
 * Shows the player's social-service connections, profile name and player id, and drives Facebook
 * and Google Plus connect and disconnect from button taps. Activate fetches the social, back-end
 * and leaderboard managers from the game's services, registers a callback on each and builds the
 * UI once; Unload removes those callbacks. Taps only start requests, and button titles and
 * name-button enablement follow the state each manager reports, either polled in a handler or
 * pushed to a callback. A Facebook connect may first need a back-end player id that arrives later
 * through BackEndCallback. A Facebook token still pending from the back end prompts a leaderboard
 * sync whose result refreshes the Facebook label.
 */
namespace Renlevan
{
    using System;
    using GameStateManagement;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework;
    using PlatformSupport;
    using Renlevan.Common.Localization;
    using Renlevan.Common;
    using Microsoft.Xna.Framework.Input.Touch;

    public class SocialSettingsUIScreen : PhoneUIScreen
    {
        // UI elements.
        UIContainer _servicesContainer;
        UIGraphicLabelTextButton _facebookButton;
        UIGraphicLabelTextButton _googlePlusButton;
        UIGraphicLabelTextButton _gameCenterButton;
        UIGraphicLabelTextButton _weiboButton;

        UIContainer _playerContainer;
        UIText _nameTitle;
        UIContainer _nameContainer;
        UIText _nameText;
        UIGraphicButton _kbdNameButton;
        UIGraphicButton _fbNameButton;
        UIGraphicButton _gpNameButton;
        UIGraphicButton _gcNameButton;

        UIText _idTitle;
        UIText _idText;

        /// <summary>
        /// Looked up in Activate and left null if the screen was never built, which is why Unload
        /// checks each one before removing its callback.
        /// </summary>
        IBackEndManager _backEndManager = null;
        ISocialManager _socialManager = null;
        ILeaderboardManager _leaderboardManager = null;

        public SocialSettingsUIScreen(EventHandler<MenuEvent> clientEvent) :
            base(clientEvent)
        {
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            if (!instancePreserved)
            {
                Microsoft.Xna.Framework.Game game = GlobalData.RenlevanGame;
                _socialManager = (ISocialManager)game.Services.GetService(typeof(ISocialManager));
                // Each callback registered here is removed again in Unload.
                _socialManager.SetClientCallback(SocialManagerCallback);
                _backEndManager = (IBackEndManager)game.Services.GetService(typeof(IBackEndManager));
                _backEndManager.SetClientCallback(BackEndCallback);
                _leaderboardManager = (ILeaderboardManager)game.Services.GetService(typeof(ILeaderboardManager));
                _leaderboardManager.SetClientCallback(LeaderboardCallback);

                SpriteFont spriteFont = ScreenManager.Font;

                // Create main container.
                UIContainer mainContainer = new UIContainer(_contentManager);
                mainContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                mainContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                // Tall 432 by 840 panel: the services list is pinned to its top and the player
                // section to its bottom, each 400 by 400.
                mainContainer.SetLayout(new Vector2(432.0f, 840.0f),
                    FlowRule.NoFlow);
                mainContainer.SetDefaultSpacing(new Vector2(16.0f, 16.0f),
                    new Vector2(8.0f, 8.0f));
                mainContainer.DrawRaster = true;
                _UIRoot.AddChild(mainContainer);
                SetTitle(Localization.String_FriendsMe, Color.Teal, mainContainer);

                // Create a services settings container including scrolling.

                _servicesContainer = new UIContainer(_contentManager);
                _servicesContainer.SetLayout(new Vector2(400.0f, 
                    400.0f), FlowRule.VerticalListFlow);
                _servicesContainer.SetHAlign(HAlignRule.CenterInContainer, mainContainer);
                _servicesContainer.SetVAlign(VAlignRule.TopInContainer, mainContainer);
                _servicesContainer.SetDefaultSpacing(new Vector2(8.0f, 8.0f),
                    new Vector2(8.0f, 8.0f));
                _servicesContainer.BackgroundColor = Color.Black;
                _servicesContainer.DrawRecessEdge = true;
                // The services list scrolls vertically when its buttons outgrow its 400-pixel
                // height.
                _servicesContainer.VerticalScrollAllowed = true;
                _servicesContainer.AddTo(mainContainer);
                _rotationList.Add(_servicesContainer);

				// Add services.
				float availableWidth = _servicesContainer.GetAvailableWidth();
                // Both service buttons fill the list's inner width and are 112 pixels tall.
                Vector2 buttonSize = new Vector2(availableWidth, 112.0f);
                _facebookButton = new UIGraphicLabelTextButton(_contentManager, Localization.String_Facebook,
                    "", spriteFont, "facebook_ui",
                    buttonSize, Color.Teal, Color.White, Color.White, true,
                    new Vector2(-6.0f, -6.0f));
                _facebookButton.SetClientEvent(FacebookButton_Tapped);
                _facebookButton.AddTo(_servicesContainer);
                // Sets the title from the current Facebook state now that the button exists; the
                // label helper does nothing while the field is null.
                FacebookButton_SetLabel();

                // A Facebook token still pending from the back end triggers a leaderboard sync;
                // LeaderboardCallback refreshes the Facebook label when that sync succeeds or
                // fails.
                if (_socialManager.Facebook_IsAuthenticated() == SocialEventType.Facebook_RequestAuthenticationTokenFromBackend)
                {
                    _leaderboardManager.RequestSync();
                }

                _googlePlusButton = new UIGraphicLabelTextButton(_contentManager, Localization.String_GooglePlus,
                    "", spriteFont, "googleplus_ui",
                    buttonSize, Color.Teal, Color.White, Color.White, true,
                    new Vector2(-6.0f, -6.0f));
                _googlePlusButton.SetClientEvent(GooglePlusButton_Tapped);
                _googlePlusButton.AddTo(_servicesContainer);
                // Google Plus gets the same setup, its title taken from
                // GooglePlay_IsAuthenticated.
                GooglePlusButton_SetLabel();

                // Create a profile settings container including scrolling.

                _playerContainer = new UIContainer(_contentManager);
                _playerContainer.SetLayout(new Vector2(400.0f,
                    400.0f), FlowRule.NoFlow);
                _playerContainer.SetHAlign(HAlignRule.CenterInContainer, mainContainer);
                _playerContainer.SetVAlign(VAlignRule.BottomInContainer, mainContainer);
                _playerContainer.SetDefaultSpacing(new Vector2(16.0f, 16.0f),
                    new Vector2(8.0f, 8.0f));
                _playerContainer.VerticalScrollAllowed = true;
                _playerContainer.AddTo(mainContainer);
                _rotationList.Add(_playerContainer);

                _nameTitle = new UIText(_contentManager, Localization.String_PlayerName,
                    spriteFont, Color.LightGray);
                _nameTitle.SetHAlign(HAlignRule.CenterInContainer, _playerContainer);
                _nameTitle.SetVAlign(VAlignRule.TopInContainer, _playerContainer);
                _nameTitle.Scale = new Vector2(1.5f);
                _nameTitle.AddTo(_playerContainer);

                availableWidth = _playerContainer.GetAvailableWidth();
                _nameContainer = new UIContainer(_contentManager);
                // The name box spans the player section's inner width at 64 pixels high, with the
                // 2x-scaled name centered in it, directly below _nameTitle.
                _nameContainer.SetSize(new Vector2(availableWidth, 64.0f));
                _nameContainer.SetHAlign(HAlignRule.CenterInContainer, _playerContainer);
                _nameContainer.SetVAlign(VAlignRule.BelowSibling, _nameTitle);
                _nameContainer.BackgroundColor = Color.Black;
                _nameContainer.DrawRecessEdge = true;
                _nameContainer.AddTo(_playerContainer);

                // The stored name, defaulting to the localized player string, is shown uppercased;
                // SetName also writes it back uppercased.
                string playerName = Settings.ReadSetting<string>("playername", Localization.String_Player);
                _nameText = new UIText(_contentManager, playerName.ToUpper(),
                    spriteFont, Color.White);
                _nameText.SetHAlign(HAlignRule.CenterInContainer, _nameContainer);
                _nameText.SetVAlign(VAlignRule.CenterInContainer, _nameContainer);
                _nameText.Scale = new Vector2(2.0f);
                _nameText.AddTo(_nameContainer);

                _kbdNameButton = new UIGraphicButton(_contentManager, "keyboard_ui", 1.0f,
                    new Vector2(90.0f));
                _kbdNameButton.SetHAlign(HAlignRule.LeftInContainer, _playerContainer);
                // The three name-source buttons share a row under the name box: keyboard at the
                // left edge, Google Plus at the right edge, and Facebook just left of Google Plus,
                // so _gpNameButton is set up before _fbNameButton refers to it.
                _kbdNameButton.SetVAlign(VAlignRule.BelowSibling, _nameContainer);
                _kbdNameButton.SetClientEvent(KbdNameButton_Tapped);
                _kbdNameButton.AddTo(_playerContainer);

                _gpNameButton = new UIGraphicButton(_contentManager, "googleplus_ui", 1.0f,
                    new Vector2(90.0f));
                _gpNameButton.SetHAlign(HAlignRule.RightInContainer, _playerContainer);
                _gpNameButton.SetVAlign(VAlignRule.BelowSibling, _nameContainer);
                // Each name-import button starts enabled only when its service reports a completed
                // authentication; SocialManagerCallback enables or disables them later as events
                // arrive.
                _gpNameButton.Enable(_socialManager.GooglePlay_IsAuthenticated() == SocialEventType.GooglePlay_RequestAuthenticationOk);
                _gpNameButton.SetClientEvent(GpNameButton_Tapped);
                _gpNameButton.AddTo(_playerContainer);

                _fbNameButton = new UIGraphicButton(_contentManager, "facebook_ui", 1.0f,
                    new Vector2(90.0f));
                _fbNameButton.SetHAlign(HAlignRule.LeftOfSibling, _gpNameButton);
                _fbNameButton.SetVAlign(VAlignRule.BelowSibling, _nameContainer);
                _fbNameButton.Enable(_socialManager.Facebook_IsAuthenticated() == SocialEventType.Facebook_RequestAuthenticationOk);
                _fbNameButton.SetClientEvent(FbNameButton_Tapped);
                _fbNameButton.AddTo(_playerContainer);

                // Reads the player id passing false, whereas Facebook_ConnectSequence passes true;
                // a null result is shown as the localized undefined string.
                string idString = _backEndManager.Azure_GetPlayerId(false);
                if (idString == null)
                    idString = Localization.String_Undefined;

                _idText = new UIText(_contentManager, idString, spriteFont, Color.White);
                _idText.SetHAlign(HAlignRule.CenterInContainer, _playerContainer);
                // The id text is anchored to the bottom and _idTitle is then placed above it, so
                // _idText has to be set up first.
                _idText.SetVAlign(VAlignRule.BottomInContainer, _playerContainer);
				_idText.Scale = new Vector2(1.3f);
                _idText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _idText.AddTo(_playerContainer);

                _idTitle = new UIText(_contentManager, Localization.String_PlayerId, spriteFont, Color.LightGray);
                _idTitle.SetHAlign(HAlignRule.CenterInContainer, _playerContainer);
                _idTitle.SetVAlign(VAlignRule.AboveSibling, _idText);
                _idTitle.Scale = new Vector2(1.5f);
                _idTitle.AddTo(_playerContainer);

            }
            else
            {
                // If we are here it is because we back navigated from  Settings>Social>Social services>Connect to Facebook>Authenticate>Done>here.
                if (_socialManager.Facebook_IsAuthenticated() == SocialEventType.Facebook_RequestAuthenticationTokenFromBackend)
                {
                    _leaderboardManager.RequestSync();
                }
            }
        }

		/// <summary>
		/// Detaches all three callbacks before the base cleanup so the managers stop calling into
		/// this screen; the null checks cover a screen whose Activate never built the UI.
		/// </summary>
		public override void Unload() {
			if(_socialManager != null) {
                _socialManager.RemoveClientCallback(SocialManagerCallback);
            }

			if(_backEndManager != null) {
                _backEndManager.RemoveClientCallback(BackEndCallback);
            }

			if(_leaderboardManager != null) {
                _leaderboardManager.RemoveClientCallback(LeaderboardCallback);
            }

			base.Unload();
		}

        /// <summary>
        /// Maps the Facebook state to a title: Ok gives Disconnect, a token pending from the back
        /// end gives Connecting, and every other state, Fail included, leaves Connect.
        /// LeaderboardCallback also calls this, so it checks that the button exists.
        /// </summary>
        void FacebookButton_SetLabel()
        {
            SocialEventType state = _socialManager.Facebook_IsAuthenticated();
            string label = Localization.String_Connect;
            switch (state)
            {
                case (SocialEventType.Facebook_RequestAuthenticationOk):
                    label = Localization.String_Disconnect;
                    break;
                case (SocialEventType.Facebook_RequestAuthenticationTokenFromBackend):
                    label = Localization.String_Connecting;
                    break;
            }
            if (_facebookButton != null)
                _facebookButton.SetTitle(label, Color.White);
        }

        /// <summary>
        /// Ok disconnects; a pending back-end token makes the tap do nothing beyond the sound; Fail
        /// and any other state start the connect sequence.
        /// </summary>
        void FacebookButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            SocialEventType state = _socialManager.Facebook_IsAuthenticated();
            switch (state)
            {
                case (SocialEventType.Facebook_RequestAuthenticationOk):
                    Facebook_Disconnect();
                    break;
                case (SocialEventType.Facebook_RequestAuthenticationTokenFromBackend):
                    break;
                case (SocialEventType.Facebook_RequestAuthenticationFail):
                default:
                    Facebook_ConnectSequence();
                    break;
            }
        }

        /// <summary>
        /// Can run twice when the player id is not yet available: the first call gets null and
        /// stops, and BackEndCallback calls it again on Azure_RequestPlayerIdOk. Authentication is
        /// requested only when Facebook reports Fail, so a state that reached here through the
        /// default case in FacebookButton_Tapped ends without a request.
        /// </summary>
        void Facebook_ConnectSequence()
        {
            // Check backend first. Might be cached or have to request.
            string playerId = _backEndManager.Azure_GetPlayerId(true);
            if (playerId != null)
            {
                // We have the player's backend id. Proceed with Facebook.
                SocialEventType fbState = _socialManager.Facebook_IsAuthenticated();
                if (fbState == SocialEventType.Facebook_RequestAuthenticationFail)
                {
                    _socialManager.Facebook_RequestAuthentication(playerId);
                }
            }
        }

        /// <summary>
        /// Updates the title at once instead of waiting for a callback, then notifies the owner
        /// that the services changed.
        /// </summary>
        void Facebook_Disconnect()
        {
            _socialManager.Facebook_RemoveAuthentication();
            _facebookButton.SetTitle(Localization.String_Connect, Color.White);
            SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
        }

        /// <summary>
        /// Same mapping as the Facebook label, with the Google Play Ongoing state shown as
        /// Connecting.
        /// </summary>
        void GooglePlusButton_SetLabel()
        {
            string label = Localization.String_Connect;
            SocialEventType state = _socialManager.GooglePlay_IsAuthenticated();
            switch (state)
            {
                case (SocialEventType.GooglePlay_RequestAuthenticationOk):
                    label = Localization.String_Disconnect;
                    break;
                case (SocialEventType.GooglePlay_RequestAuthenticationOngoing):
                    label = Localization.String_Connecting;
                    break;
            }
            if (_googlePlusButton != null)
                _googlePlusButton.SetTitle(label, Color.White);
        }

        void GooglePlusButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);

            SocialEventType state = _socialManager.GooglePlay_IsAuthenticated();
            // Only Ok and Fail act, so a tap while a connection is ongoing is ignored. On Fail the
            // title switches to Connecting before the request, and SocialManagerCallback sets the
            // final title.
            switch (state)
            {
                case (SocialEventType.GooglePlay_RequestAuthenticationOk):
                    _socialManager.GooglePlay_RequestDisconnection();
                    break;
                case (SocialEventType.GooglePlay_RequestAuthenticationFail):
                    _googlePlusButton.SetTitle(Localization.String_Connecting, Color.White);
                    _socialManager.GooglePlay_RequestConnection();
                    break;
            }
        }

        void GameCenterButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound);
            SocialEventType state = _socialManager.GameCenter_IsAuthenticated();
            // Only a failed Game Center authentication gives feedback here, an information dialog;
            // any other state leaves the tap with just the sound.
            if (state == SocialEventType.GameCenter_RequestAuthenticationFail)
            {
                InformationDialog.ShowDialog(Localization.String_NotConnectedLowercase, Localization.String_ErrorLoginWithGameCenter,
                    Localization.String_OK, null);
            }
        }

        void WeiboButton_Tapped(object sender, UIEvent e)
        {
        }

        void KbdNameButton_Tapped(object sender, UIEvent e)
        {
            // The keyboard is prefilled with the current name uppercased, and its result is
            // delivered to KbdNameResult.
            string currentName = Settings.ReadSetting<string>("playername", Localization.String_Player);
            KeyboardInput.Show(Localization.String_PlayerNameTitle, Localization.String_PlayerNameDescription, Localization.String_OK, Localization.String_Cancel, currentName.ToUpper(), false,
                KbdNameResult);
        }

        void KbdNameResult(object sender, KeyboardResult result)
        {
            string keyboardInput = result.KeyboardBuffer;
            SetName(keyboardInput);
        }

        /// <summary>
        /// Ignores a null name. A longer name is cut to 15 characters, so a 20-character entry
        /// keeps characters 0 to 14; the name is then stored and shown uppercased. An empty string
        /// passes through and is stored empty. The draw position is recomputed because the new text
        /// width changes its centering in _nameContainer.
        /// </summary>
        void SetName(string newName)
        {
            if (newName != null)
            {
                if (newName.Length > 15)
                    newName = newName.Substring(0, 15);

                Settings.WriteSetting("playername", newName.ToUpper());
                _nameText.SetText(newName.ToUpper(), Color.White);
                _nameText.CalculateDrawPosition(_nameContainer);
            }
        }

        void FbNameButton_Tapped(object sender, UIEvent e)
        {
            // Look up the first name in the data (retrieved already).

            FacebookUserData fbData = _socialManager.Facebook_GetUserDataWithToken(false);
            if (fbData != null)
            {
                string name = fbData.FirstName;
                SetName(name);
            }
        }

        void GpNameButton_Tapped(object sender, UIEvent e)
        {
            // See FbNameButton_Tapped.

            GooglePlayUserData gpData = _socialManager.GooglePlay_GetUserData();
            string name = gpData.FirstName;
            SetName(name);
        }

        protected override void OnCancel()
        {
            // Closes the screen and then runs the base cancel handling; unlike the orientation
            // screen, no client event is sent from here.
            ExitScreen();
            base.OnCancel();
        }

        /// <summary>
        /// Only a successful player-id request matters here: it resumes the Facebook connect that
        /// stopped for lack of an id.
        /// </summary>
        void BackEndCallback (object sender, BackEndEvent backEndEvent)
        {
            switch(backEndEvent.EventType)
            {
                case (BackEndEventType.Azure_RequestPlayerIdOk):
                    Facebook_ConnectSequence();
                    break;
                default:
                    break;
            }
        }

        void SocialManagerCallback (object sender, SocialEvent socialEvent)
        {
            switch (socialEvent.EventType)
            {
                // On Facebook success the name button is enabled only if a first name is already
                // held; otherwise user data is requested with true, and the
                // Facebook_RequestUserDataOk case enables the button once that data arrives.
                case (SocialEventType.Facebook_RequestAuthenticationOk):
                    _facebookButton.SetTitle(Localization.String_Disconnect, Color.White);
                    FacebookUserData fbUserData = _socialManager.Facebook_GetUserDataWithToken(false);
                    if (fbUserData != null && fbUserData.FirstName != null)
                    {
                        if (_fbNameButton != null)
                            _fbNameButton.Enable(true);
                    }
                    else
                    {
                        _socialManager.Facebook_GetUserDataWithToken(true);
                    }
                    SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
                    break;
                // Failure resets the title to Connect and disables the Facebook name button;
                // unlike success, it sends no SocialServicesChanged.
                case (SocialEventType.Facebook_RequestAuthenticationFail):
                    _facebookButton.SetTitle(Localization.String_Connect, Color.White);
                    if (_fbNameButton != null)
                        _fbNameButton.Enable(false);
                    break;
                case (SocialEventType.Facebook_RequestAuthenticationTokenFromBackend):
                    _facebookButton.SetTitle(Localization.String_Connecting, Color.White);
                    break;
                case (SocialEventType.Facebook_RequestUserDataOk):
                    FacebookUserData fbUserData2 = _socialManager.Facebook_GetUserDataWithToken(false);
                    if (fbUserData2 != null && fbUserData2.FirstName != null)
                    {
                        if (_fbNameButton != null)
                            _fbNameButton.Enable(true);
                    }
                    break;
                // Both Game Center outcomes set the title only after a null check on
                // _gameCenterButton, and both still notify the owner.
                case (SocialEventType.GameCenter_RequestAuthenticationOk):
                    if (_gameCenterButton != null)
                        _gameCenterButton.SetTitle(Localization.String_Connected, Color.White);
                    SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
                    break;
                case (SocialEventType.GameCenter_RequestAuthenticationFail):
                    if (_gameCenterButton != null)
                        _gameCenterButton.SetTitle(Localization.String_NotConnected, Color.White);
                    SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
                    break;
                // Both Google Play outcomes set the title, enable or disable the Google Plus name
                // button to match, and notify the owner.
                case (SocialEventType.GooglePlay_RequestAuthenticationOk):
                    _googlePlusButton.SetTitle(Localization.String_Disconnect, Color.White);
                    if (_gpNameButton != null)
                        _gpNameButton.Enable(true);
                    SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
                    break;
                case (SocialEventType.GooglePlay_RequestAuthenticationFail):
                    _googlePlusButton.SetTitle(Localization.String_Connect, Color.White);
                    if (_gpNameButton != null)
                        _gpNameButton.Enable(false);
                    SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
                    break;
            }
        }

        /// <summary>
        /// Both sync outcomes refresh the Facebook title from the state the sync left behind and
        /// notify the owner; other leaderboard events are ignored.
        /// </summary>
        void LeaderboardCallback(object sender, LeaderboardEvent leaderboardEvent)
        {
            switch(leaderboardEvent.EventType)
            {
                case (LeaderboardEventType.SyncOk):
                case (LeaderboardEventType.SyncFail):
                    // Refresh button graph.
                    FacebookButton_SetLabel();
                    SendClientEvent(MenuEvent.MenuItem.SocialServicesChanged);
                    break;
            }

        }
    }
}
