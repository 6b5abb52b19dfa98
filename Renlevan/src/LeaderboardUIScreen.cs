using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Renlevan.Common.Localization;
using PlatformSupport;
using GameStateManagement;

namespace Renlevan
{
   /// <summary>
   /// A screen that displays leaderboards.
   /// </summary>
   public class LeaderboardUIScreen: PhoneUIScreen
   {
      #region Fields

      /// <summary>
      /// Registered for LeaderboardCallback in Activate and unregistered in Unload; null until the
      /// first activation, which Unload checks before removing the callback.
      /// </summary>
      private ILeaderboardManager _leaderboardManager;
      private ISocialManager _socialManager;

      private UIContainer _listContainer;
      private UIGraphicLabelButton _currentButton;
      /// <summary>
      /// Inner width of the list container, read once in Activate and reused as the width of every
      /// row so all rows line up with the header.
      /// </summary>
      private float _listContainerSize;

      /// <summary>
      /// Selects which list the service callbacks may redraw; events for any other category are
      /// ignored.
      /// </summary>
      private LeaderboardCategory _currentCategory = LeaderboardCategory.Local;

      #endregion

      #region Initialization
      
      /// <summary>
      /// Constructor.
      /// </summary>
      public LeaderboardUIScreen()
         : base(null)
      {
         // start from local leaderboard
         _currentCategory = LeaderboardCategory.Local;
      }

      /// <summary>
      /// Activate this screen and query the shared services from the services container.
      /// In the beginning of an activation it's safe to assume that other 
      /// components or screens are not initialized yet. 
      /// It's safe to access services and other data between elements during the activation.
      /// </summary>
      public override void Activate(bool instancePreserved)
      {
         base.Activate(instancePreserved);

         // A preserved instance keeps its whole UI tree and callback registration, so only a fresh
         // instance builds them.
         if (!instancePreserved)
         {
            Game thisGame = GlobalData.RenlevanGame;

            // initialize communication with the shared services
            _leaderboardManager = (ILeaderboardManager)thisGame.Services.GetService(typeof(ILeaderboardManager));
            // Must be registered before ShowLeaderboard runs, so that a request answered right
            // away still reaches this screen.
            _leaderboardManager.SetClientCallback(LeaderboardCallback);
            _socialManager = (ISocialManager)thisGame.Services.GetService(typeof(ISocialManager));
            
            // create a container that contains all user interface object on the screen
            UIContainer screenContainer = new UIContainer(_contentManager);
            screenContainer.SetSize(new Vector2(432, 568));
            screenContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
            screenContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
            screenContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
            screenContainer.DrawRaster = true;
            screenContainer.AddTo(_UIRoot);

            // add title
            SetTitle(Localization.String_Leaderboards, Color.Teal, screenContainer);

            // control buttons
            UIGraphicLabelButton localButton = new UIGraphicLabelButton(_contentManager, Localization.String_Local, ScreenManager.Font, 
               "leaderboard_local_ui", 1.5f);
            localButton.SetHAlign(HAlignRule.LeftInContainer, screenContainer);
            localButton.SetVAlign(VAlignRule.BottomInContainer, screenContainer);
            localButton.SetClientEvent(LocalButton_Tapped);
            localButton.AddTo(screenContainer);
            _rotationList.Add(localButton);

            UIGraphicLabelButton globalButton = new UIGraphicLabelButton(_contentManager, Localization.String_Global, ScreenManager.Font,
               "leaderboard_global_ui", 1.5f);
            globalButton.SetHAlign(HAlignRule.CenterInContainer, screenContainer);
            globalButton.SetVAlign(VAlignRule.BottomInContainer, screenContainer);
            globalButton.SetClientEvent(GlobalButton_Tapped);
            globalButton.AddTo(screenContainer);
            _rotationList.Add(globalButton);

            UIGraphicLabelButton friendsButton = new UIGraphicLabelButton(_contentManager, Localization.String_Friends, ScreenManager.Font,
               "leaderboard_social_ui", 1.5f);
            friendsButton.SetHAlign(HAlignRule.RightInContainer, screenContainer);
            friendsButton.SetVAlign(VAlignRule.BottomInContainer, screenContainer);
            friendsButton.SetClientEvent(SocialButton_Tapped);
            friendsButton.AddTo(screenContainer);
            _rotationList.Add(friendsButton);

            // calculate the remaining space between the bottom bar and title items
            float innerWidth = screenContainer.GetAvailableWidth(null, null);
            // Height is measured down to the bottom buttons, so those buttons have to be added
            // before this line or the list would overlap them.
            float innerHeight = screenContainer.GetAvailableHeight(null, localButton);

            _listContainer = new UIContainer(_contentManager);
            _listContainer.SetLayout(new Vector2(innerWidth, innerHeight), FlowRule.VerticalListFlow);
            _listContainer.SetHAlign(HAlignRule.CenterInContainer, screenContainer);
            _listContainer.SetVAlign(VAlignRule.TopInContainer, screenContainer);
            _listContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(0, -4));
            _listContainer.BackgroundColor = Color.Black;
            _listContainer.DrawRecessEdge = true;
            _listContainer.AddTo(screenContainer);
            // Added to the rotation list so the list turns with the rest of the screen layout.
            _rotationList.Add(_listContainer);
            
            _listContainerSize = _listContainer.GetAvailableWidth(null, null);
            // Header row with the same size as the score rows; ShowLeaderboard clears it together
            // with the rest of the list.
            UILeaderboardItem firstItem = new UILeaderboardItem(_contentManager, new Vector2(_listContainerSize, ScreenManager.Font.LineSpacing + 16),
               ScreenManager.Font, "#", Localization.String_Score, Localization.String_Rewinds, Localization.String_Player, Color.Teal);
            firstItem.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
            firstItem.BackgroundColor = Color.Transparent;
            firstItem.AddTo(_listContainer);

            // The highlighted button has to be set before any tap handler runs, because each
            // handler resets _currentButton's color first.
            _currentButton = localButton;
            _currentButton.SetLabelColor(Color.DarkTurquoise);

            // show initial leaderboard
            ShowLeaderboard(_currentCategory);
         }
         else
         {
            // handle coming back from one of the other screens
            if (SocialEventType.Facebook_RequestAuthenticationTokenFromBackend == _socialManager.Facebook_IsAuthenticated())
            {
               // authentication is pending, so request the social leaderboard again
               _leaderboardManager.RequestSocialLeaderboard();
            }
         }
      }

      /// <summary>
      /// Unload Content
      /// </summary>
      public override void Unload()
      {
         // Unload can run on an instance that never reached the non-preserved activation, where
         // the manager is still null.
         if (null != _leaderboardManager)
         {
            _leaderboardManager.RemoveClientCallback(LeaderboardCallback);
         }

         base.Unload();
      }
      #endregion

      #region Event Handlers

      /// <summary>
      /// Resets the online leaderboards and lets the game menu know that this screen was cancelled.
      /// </summary>
      protected override void OnCancel()
      {
         base.OnCancel();

         // Clearing the online lists makes the next visit request fresh results instead of showing
         // cached ones; the local list is kept.
         _leaderboardManager.ResetLeaderboard(LeaderboardCategory.Global);
         _leaderboardManager.ResetLeaderboard(LeaderboardCategory.Social);

         SendClientEvent(MenuEvent.MenuItem.Cancel);
         base.ExitScreen();
      }

      /// <summary>
      /// Shows the local leaderboard.
      /// </summary>
      protected void LocalButton_Tapped(Object sender, UIEvent e)
      {
         _currentButton.SetLabelColor(Color.White);
         _currentButton = (UIGraphicLabelButton)sender;
         _currentButton.SetLabelColor(Color.DarkTurquoise);

         // sound
         _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

         // Tapping the category already shown does nothing besides the highlight and the sound.
         if (LeaderboardCategory.Local != _currentCategory)
         {
            _currentCategory = LeaderboardCategory.Local;
            ShowLeaderboard(_currentCategory);
         }
      }

      /// <summary>
      /// Shows the global leaderboard, requesting it from the service when needed.
      /// </summary>
      private void GlobalButton_Tapped(Object sender, UIEvent e)
      {
         _currentButton.SetLabelColor(Color.White);
         _currentButton = (UIGraphicLabelButton)sender;
         _currentButton.SetLabelColor(Color.DarkTurquoise);

         // sound
         _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

         // A first tap shows cached results when present; a repeated tap on Global always shows
         // the spinner and fetches again.
         if (LeaderboardCategory.Global != _currentCategory)
         {
            _currentCategory = LeaderboardCategory.Global;
            bool foundLeaderboard = ShowLeaderboard(_currentCategory);
            
            if (foundLeaderboard)
            {
               return;
            }
            else
            {
               // poll the leaderboard service
               ShowSpinner();
               _leaderboardManager.RequestGlobalLeaderboard();
            }
         }
         else
         {
            ShowSpinner();
            
            // Skips a new request while one is still running, so repeated taps do not stack
            // requests; the running one's callback replaces the spinner.
            if (false == _leaderboardManager.IsRequestOngoing(LeaderboardEventType.GlobalLeaderboardRequestOk))
            {
               _leaderboardManager.RequestGlobalLeaderboard();
            }
         }
      }

      /// <summary>
      /// Shows the friends leaderboard, requesting it from the service when needed.
      /// </summary>
      private void SocialButton_Tapped(Object sender, UIEvent e)
      {
         _currentButton.SetLabelColor(Color.White);
         _currentButton = (UIGraphicLabelButton)sender;
         _currentButton.SetLabelColor(Color.DarkTurquoise);

         // sound
         _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

         // Stays false on a repeated tap, so tapping Friends again always falls through to the
         // login or refresh branch.
         bool foundLeaderboard = false;
         if (LeaderboardCategory.Social != _currentCategory)
         {
            _currentCategory = LeaderboardCategory.Social;
            foundLeaderboard = ShowLeaderboard(_currentCategory);
         }
         
         if (foundLeaderboard)
         {
            return;
         }
         else if(false == _socialManager.IsAnyServiceAuthenticated())
         {
            ShowSocialLogin();
         }
         else
         {
            // poll the leaderboard service
            ShowSpinner();
            _leaderboardManager.RequestSocialLeaderboard();
         }
      }

      /// <summary>
      /// Show spinner and open the social settings menu.
      /// </summary>
      private void SocialServiceButton_Tapped(Object sender, UIEvent e)
      {
         // sound
         _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

         // The spinner stays until MenuExit either requests the list or the player switches
         // category.
         ShowSpinner();

         // open the menu
         ScreenManager.AddScreen(new SocialSettingsUIScreen(MenuExit), ControllingPlayer);
      }
      
      /// <summary>
      /// Shows a button that takes the player to log in to social media services.
      /// </summary>
      void ShowSocialLogin()
      {
         // The list is rebuilt from the leaderboard callback as well as from taps, so every
         // rebuild locks the container.
         lock (_listContainer)
         {
            _listContainer.RemoveAllChildren(true);
            // NoFlow allows the button and text to be centered; ShowLeaderboard sets the vertical
            // list flow again.
            _listContainer.SetFlow(FlowRule.NoFlow);

            UIGraphicLabelButton loginButton = new UIGraphicLabelButton(_contentManager, Localization.String_NotConnected, ScreenManager.Font,
               "friends_notconnected_ui", 1.5f);
            loginButton.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
            loginButton.SetVAlign(VAlignRule.CenterInContainer, _listContainer);
            loginButton.IsTappable = true;
            loginButton.SetClientEvent(SocialServiceButton_Tapped);
            // A phase time of zero puts the item straight into place, with no position animation.
            loginButton.PositionPhaseTime = 0;
            loginButton.AddTo(_listContainer);

            UIText connectText = new UIText(_contentManager, Localization.String_ConnectFriends, ScreenManager.Font, Color.LightGray);
            connectText.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
            // Placed 16 units above the login button, so it depends on loginButton being
            // positioned first.
            connectText.SetVAlign(-16f, VAlignRule.AboveSibling, loginButton);
            connectText.SetTextLayout(UIText.UITextLayout.SplitLines);
            connectText.Scale = new Vector2(1.5f);
            connectText.PositionPhaseTime = 0;
            connectText.AddTo(_listContainer);
         }
      }
      
      /// <summary>
      /// Clears the list container and shows a spinner to tell user the app is trying to 
      /// retrieve leaderboard info by internet connection.
      /// </summary>
      void ShowSpinner()
      {
         lock (_listContainer)
         {
            _listContainer.RemoveAllChildren(true);
            _listContainer.SetFlow(FlowRule.NoFlow);
            UISpinner spinner = new UISpinner(_contentManager, new Vector2(2.0f));
            spinner.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
            spinner.SetVAlign(VAlignRule.CenterInContainer, _listContainer);
            spinner.PositionPhaseTime = 0;
            spinner.AddTo(_listContainer);
         }
      }

      /// <summary>
      /// Show error message in a case the leaderboard could not be queried from a web service.
      /// </summary>
      /// <param name="errorString">error message to show</param>
      void ShowError(string errorString)
      {
         lock (_listContainer)
         {
            _listContainer.RemoveAllChildren(true);
            _listContainer.SetFlow(FlowRule.NoFlow);

            UIText connectText = new UIText(_contentManager, errorString, ScreenManager.Font, Color.Gray);
            connectText.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
            connectText.SetVAlign(VAlignRule.CenterInContainer, _listContainer);
            connectText.SetTextLayout(UIText.UITextLayout.SplitLines);
            connectText.Scale = new Vector2(1f);
            connectText.PositionPhaseTime = 0;
            connectText.AddTo(_listContainer);
         }
      }

      /// <summary>
      /// Get leaderboard results from the service and populate the list.
      /// </summary>
      /// <returns>if the query found leaderboard items</returns>
      bool ShowLeaderboard(LeaderboardCategory category)
      {
         bool foundLeaderboard = false;
         lock (_listContainer)
         {
            _listContainer.RemoveAllChildren(true);
            _listContainer.SetFlow(FlowRule.VerticalListFlow);

            Leaderboard leaderboard = _leaderboardManager.GetLeaderboard(category);
            // A null leaderboard or score list counts as not found, and callers then request it
            // from the service; the list is left empty with no header.
            if ((null != leaderboard) && (null != leaderboard.ScoreList))
            {
               foundLeaderboard = true;

               int oldPosition = 0;
               foreach (LeaderboardItem item in leaderboard.ScoreList)
               {
                  // Positions are expected in ascending order; a gap, such as a first item at
                  // 1,500 or a jump from 10 to 42, adds a dotted row.
                  if (item.Position != (oldPosition + 1))
                  {
                     UIText divider = new UIText(_contentManager, ". . . . . . . . . . . . . . . . . . . . . . . . .", ScreenManager.Font, Color.Gray);
                     divider.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
                     divider.PositionPhaseTime = 0;
                     divider.AddTo(_listContainer);
                     // Zero while it is added so it appears in place; after that the 200 value
                     // applies to later moves.
                     divider.PositionPhaseTime = 200;
                  }
                  oldPosition = item.Position;

                  string playerName = item.PlayerName;
                  if (item.IsMyScore)
                  {
                     // The player's own row shows the locally saved name, falling back to the
                     // localized "me" string.
                     playerName = PlatformSupport.Settings.ReadSetting<string>("playername", Localization.String_Me);
                  }

                  Color textColor = item.IsMyScore ? Color.Orange : Color.White;

                  UILeaderboardItem newItem = new UILeaderboardItem(_contentManager, new Vector2(_listContainerSize, ScreenManager.Font.LineSpacing + 16),
                  ScreenManager.Font, CondensedPosition(item.Position), item.Score.ToString(), "(" + item.RewindCount.ToString() + ")", playerName, textColor);
                  newItem.SetHAlign(HAlignRule.CenterInContainer, _listContainer);
                  newItem.BackgroundColor = Color.Transparent;
                  newItem.PositionPhaseTime = 0;
                  newItem.AddTo(_listContainer);
                  newItem.PositionPhaseTime = 200;
               }
            }
         }
         return foundLeaderboard;
      }

      /// <summary>
      /// Returns a shorter number representation using letter K to denote thousands and M to denote millions.
      /// For example, 12 340 will be 12K and 1 234 will be 1.2K.
      /// </summary>
      /// <param name="position"> Integer to make condensed representation from.</param>
      /// <returns>Condensed string.</returns>
      string CondensedPosition(int position)
      {
         string condensedString = null;

         // 10,000,000 and over show whole millions: 12,345,678 becomes 12M.
         if (position >= 10000000)
         {
            int millionTops = position / 1000000;
            condensedString = millionTops.ToString() + "M";
         }
         else if (position >= 1000000)
         {
            // 1,000,000 to 9,999,999 round down to one decimal: 1,234,567 becomes 1.2M; "N1" uses
            // the current culture's decimal mark and group separator.
            double millions = position;
            millions /= 1000000;
            millions = Math.Floor(millions * 10) / 10; // round to first decimal because we are talking about millions here
            condensedString = millions.ToString("N1") + "M";
         }
         else if (position >= 10000)
         {
            // 10,000 to 999,999 show whole thousands via integer division: 12,340 becomes 12K.
            condensedString = (position / 1000).ToString() + "K";
         }
         else if (position >= 1000)
         {
            // 1,000 to 9,999 round down to one decimal: 1,999 becomes 1.9K, not 2.0K.
            double thousands = position;
            thousands /= 1000;
            thousands = Math.Floor(thousands * 10) / 10; // round to first decimal because we are talking about thousands here
            condensedString = thousands.ToString("N1") + "K";
         }
         else
         {
            // Below 1,000, and any zero or negative value, are shown as they are.
            condensedString = position.ToString();
         }

         return condensedString;
      }

      /// <summary>
      /// Callback handling events from the leaderboard service.
      /// </summary>
      private void LeaderboardCallback(object sender, LeaderboardEvent leaderboardEvent)
      {
         // Results may arrive after the player has switched category; each case redraws only when
         // its category is still the one selected.
         switch (leaderboardEvent.EventType)
         {
            case (LeaderboardEventType.GlobalLeaderboardRequestOk):
               if (_currentCategory == LeaderboardCategory.Global)
               {
                  ShowLeaderboard(LeaderboardCategory.Global);
               }
               break;

            case (LeaderboardEventType.GlobalLeaderboardRequestFail):
               if (_currentCategory == LeaderboardCategory.Global)
               {
                  ShowError(Localization.String_RequestLeaderboardError);
               }
               break;

            case (LeaderboardEventType.SocialLeaderboardRequestOk):
               if (_currentCategory == LeaderboardCategory.Social)
               {
                  ShowLeaderboard(LeaderboardCategory.Social);
               }
               break;

            case (LeaderboardEventType.SocialLeaderboardRequestFail):
               if (_currentCategory == LeaderboardCategory.Social)
               {
                  ShowError(Localization.String_RequestLeaderboardError);
               }
               break;

            // A sync failure only sends the player back to the login prompt when Friends is shown
            // and Facebook authentication has failed.
            case (LeaderboardEventType.SyncFail):
               if (_currentCategory == LeaderboardCategory.Social)
               {
                  SocialEventType socialEvent = _socialManager.Facebook_IsAuthenticated();

                  if (socialEvent == SocialEventType.Facebook_RequestAuthenticationFail)
                  {
                     ShowSocialLogin();
                  }
               }
               break;
         }
      }

      /// <summary>
      /// Event for when this screen's child screen exits it's state.
      /// </summary>
      /// <param name="menuEvent">the menu event who's item was chosen.</param>
      void MenuExit(Object sender, MenuEvent menuEvent)
      {
         MenuEvent.MenuItem item = menuEvent.GetItem();
         switch (item)
         {
            case MenuEvent.MenuItem.SocialServicesChanged:
               if (LeaderboardCategory.Social == _currentCategory)
               {
                  // When no service is signed in after the settings screen closes, the spinner
                  // shown on opening it remains.
                  if (_socialManager.IsAnyServiceAuthenticated())
                  {
                     ShowSpinner();
                     _leaderboardManager.RequestSocialLeaderboard();
                  }
               }
               break;
         }
      }

      #endregion
   }
}
