using System;
using Microsoft.Xna.Framework;
using Renlevan.Common.Localization;
using PlatformSupport;
using GameStateManagement;

namespace Renlevan
{
   /// <summary>
    /// A class that presents the levels and missions for the game.
    /// The level list shows which levels are locked, unlockable or playable, and the mission
    /// container below it shows the active missions with an unlock, reward or purchase action.
    /// </summary>
    public class LevelUIScreen : PhoneUIScreen
    {
        #region Fields
      private IMissionManager _missionManager;
      private ILevelManager _levelManager;
      private ISocialManager _socialManager;
      private IGameState _gameState;

      /// <summary>
      /// Cached balance, refreshed only in Activate and on FruitUpdated; purchases are checked
      /// against this copy.
      /// </summary>
      private int _stash; // shows the number of fruits awarded to the player
         
      private UIContainer _levelContainer;
      private UIMissionContainer _missionContainer;

      /// <summary>
      /// Most recent button made playable after an unlock, so its blinking can be stopped at the
      /// next unlock or purchase.
      /// </summary>
      private UILevelButton _openedButton; // unblinking the button which user tapped on

      /// <summary>
      /// Missions are assigned for this level; unlocking always targets the level after it.
      /// </summary>
      private int _currentLevelId; // by default start assigning missions to local player's highest level
      
      private int _levelUnlockSound;
      private int _levelRewardSound;
      private int _blinkSound;

      /// <summary>
      /// Counts default taps on blinking buttons; the blink sound plays on every second one and
      /// resets on unlock or purchase.
      /// </summary>
      private int _blinkInterval; // used to control the blinking of unlock buttons
      
      private bool _ratingShownInThisInstance;

      private int _rewardAmount;

      #endregion

      #region Constructors

        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public LevelUIScreen(EventHandler<MenuEvent> clientEvent) : base(clientEvent)
        {
        }
        #endregion

      #region Initialization

      /// <summary>
      /// Activate this screen and query the shared services from the services container.
      /// In the beginning of an activation it's safe to assume that other 
      /// components or screens are not initialized yet. 
      /// It's safe to access services and other data between elements during the activation.
      /// </summary>
      public override void Activate(bool instancePreserved)
      {
         base.Activate(instancePreserved);

         if (!instancePreserved)
         {
            _ratingShownInThisInstance = false;
            
            // Initialize references to the shared services
            Game thisGame = GlobalData.RenlevanGame;
            _levelManager = (ILevelManager)thisGame.Services.GetService(typeof(ILevelManager));
            _socialManager = (ISocialManager)thisGame.Services.GetService(typeof(ISocialManager));
            _missionManager = (IMissionManager)thisGame.Services.GetService(typeof(IMissionManager));
            _gameState = (IGameState)thisGame.Services.GetService(typeof(IGameState));

            _stash = _gameState.GetCurrencyBalance();

            // load sounds
            _levelUnlockSound = _audioPolicy.LoadSound("level_unlock", false);
            _levelRewardSound = _audioPolicy.LoadSound("level_reward", false);
            _blinkSound = _audioPolicy.LoadSound("blink", false);

            // start from the last unlocked level
            _currentLevelId = _gameState.GetLastUnlockedLevel();

            // create a container that contains all user interface object on the screen
            UIContainer screenContainer = new UIContainer(_contentManager);
            screenContainer.SetLayout(new Vector2(432, 840), FlowRule.NoFlow);
            screenContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
            screenContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
            screenContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
            screenContainer.DrawRaster = true;
            screenContainer.AddTo(_UIRoot);

            // title
            SetTitle(Localization.String_LevelsAndMissions, Color.Teal, screenContainer);

            _levelContainer = new UIContainer(_contentManager);
            _levelContainer.SetLayout(new Vector2(400, 400), FlowRule.VerticalListFlow);
            _levelContainer.SetDefaultSpacing(new Vector2(16, 8), new Vector2(8, 8));
            _levelContainer.SetHAlign(HAlignRule.CenterInContainer, screenContainer);
            _levelContainer.SetVAlign(VAlignRule.TopInContainer, screenContainer);
            _levelContainer.BackgroundColor = Color.Black;
            _levelContainer.VerticalScrollAllowed = true;
            _levelContainer.DrawRecessEdge = true;
            _levelContainer.AddTo(screenContainer);
            _rotationList.Add(_levelContainer);

            // populate level cells
            UILevelButton item;
            // Walks the levels in order; only the first locked level after an unlocked one can
            // show as playable.
            bool isLocked = false;
            bool isPreviousLevelUnlocked = true;
            bool isPlayableOnLevel = false;
            int levelIndex = 0;
            bool activeMissionsCompleted = _missionManager.IsAllActiveMissionsCompleted();
            // -1 means missions do not belong to a level, so no level becomes available through
            // completing missions.
            bool levelsUnrelatedToMissions = (-1 == _gameState.MissionsBelongToLevel(GlobalData.RenlevanGame));

            foreach (Level level in _levelManager.GetLevels())
            {
               isLocked = !_gameState.IsLevelUnlocked(level.Id);
               // A locked level is offered as playable only when the level before it is unlocked
               // and every active mission is completed.
               isPlayableOnLevel = isLocked && (true == isPreviousLevelUnlocked) && (false == levelsUnrelatedToMissions)
                  ? activeMissionsCompleted : false;

               item = new UILevelButton(_contentManager, level.DisplayName, level.DisplayDescription, ScreenManager.Font,
                  level.ThumbnailName, isLocked, isPlayableOnLevel, level.Id, levelIndex++);
               item.SetHAlign(HAlignRule.CenterInContainer, _levelContainer);
               item.SetClientEvent(LevelButton_Tapped);
               item.AddTo(_levelContainer);

               isPreviousLevelUnlocked = !isLocked;
            }
           
            // make the current level item visible
            _levelContainer.ScrollChildToVisible(_currentLevelId + 1);

            // the mission container is initially positioned to become visible
            _missionContainer = new UIMissionContainer(_contentManager, ScreenManager.Font, _currentLevelId,
               true/*move items to visible position*/, MissionActionButton_Tapped);
            _missionContainer.SetHAlign(HAlignRule.CenterInContainer, screenContainer);
            _missionContainer.SetVAlign(VAlignRule.BottomInContainer, screenContainer);
            _missionContainer.AddTo(screenContainer);
            _rotationList.Add(_missionContainer);

            ShowAction();
         }
      }

      /// <summary>
      /// Shows correct button bar on activation or based on the level completion state.
      /// </summary>
      void ShowAction()
      {
         // True once the final level has been unlocked, which means every level is open.
         bool isLastLevel = _gameState.IsLevelUnlocked(_levelManager.GetLastLevelId());
         bool missionsUnrelatedToLevels = (-1 == _gameState.MissionsBelongToLevel(
            GlobalData.RenlevanGame));
         bool areActiveMissionsCompleted = _missionManager.IsAllActiveMissionsCompleted();
         bool isAnyActiveMissionCompleted = _missionManager.IsAnyActiveMissionCompleted();

         // Missions linked to a level end in either unlocking the next level or buying the
         // missions that remain.
         if (false == missionsUnrelatedToLevels)
         {                           
            if (areActiveMissionsCompleted)
            {
               _missionContainer.ShowUnlockButton();
            }
            else
            {
               _missionContainer.ShowPurchaseButton(_missionManager.GetActiveMissionsPrice().ToString());
            }
         }
         else if (false == isLastLevel || isAnyActiveMissionCompleted)
         {
            // calculate reward based on how well user managed to complete missions user already has on the current level
            _rewardAmount = _missionManager.GetCompletedMissionsReward();
            _missionContainer.ShowRewardButton(_rewardAmount);
         }
         else
         {
            _missionContainer.ShowDescription(Localization.String_CompleteMissionsToClaimReward, Color.White);
         }
      }

      #endregion
      
      #region Event Handlers

      /// <summary>
      /// Behavior depending on the action required on the level button.
      /// </summary>
      protected void LevelButton_Tapped(Object sender, UIEvent e)
      {
         UILevelButton tappedButton = (UILevelButton)sender;
         UILevelButton.EventType buttonEvent = tappedButton.GetEventType();
         int levelId = tappedButton.Id;
         int levelIndex = tappedButton.Index;

         switch (buttonEvent)
         {
            case (UILevelButton.EventType.Play):
               // sound
               _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);
            
               // Play only starts when the level is really unlocked; locked buttons just play the
               // sound.
               if (_gameState.IsLevelUnlocked(levelId))
               {
                  _gameState.SetCurrentlyPlayingLevel(levelId);
                  // load the next screen while hiding this screen
                  LoadingScreen.Load(ScreenManager, true, PlayerIndex.One, new MatoPeliScreen());
               }
               break;

            case (UILevelButton.EventType.Unlock):
               // sound
               _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);
               _audioPolicy.PlaySound(_levelUnlockSound, 1f, 0.0f, false/*loop*/, true/*UI*/);
            
               // always unlock level succeeding the current level
               _missionContainer.HideUnlockButton();
               if (null != _openedButton)
               {
                  _openedButton.Unblink();
               }
               // Unlocks the level after the current one and then takes the current id from the
               // game state, not by adding one locally.
               _gameState.UnlockLevel(_currentLevelId + 1);               
               _currentLevelId = _gameState.GetLastUnlockedLevel();

               // engage the related achievement and make sure the server records it based on the level unique name
               _socialManager.GooglePlay_CompleteAchievement(_levelManager.GetLevel(_currentLevelId).UniqueName, true);

               // Fetches child _currentLevelId here, while Activate scrolls to _currentLevelId +
               // 1; the two offsets differ.
               UILevelButton levelCell = (UILevelButton)_levelContainer.GetChild(_currentLevelId);
               levelCell.Unlock();

               // assign new missions for the player
               AssignNewMissions();
               SendClientEvent(MenuEvent.MenuItem.MissionsChanged);
               break;

            case (UILevelButton.EventType.UnlockCompleted):
               // sound
               _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

               // stop blinking and mark the button as playable
               _blinkInterval = 0;
               // Resetting the counter restarts the blink-sound rhythm for the next unlockable
               // button.
               tappedButton.SetUnlockedPlayable();
               _openedButton = tappedButton;

               // start action cycle
               _missionContainer.StartMissionsEaseOut();
               break;

            default:
               // "blink" every level button that leads to a level which player can unlock
               _blinkInterval++;
               // The blink sound only plays while this screen is visible and in focus, on every
               // second tap.
               if (false == _coveredByOtherScreen && false == _otherScreenHasFocus && (0 == (_blinkInterval % 2)))
               {
                  _audioPolicy.PlaySound(_blinkSound, 1f, 0.0f, false/*loop*/, true/*UI*/);
               }
               break;
         }
      }

      /// <summary>
      /// Lets the game menu know that this screen was cancelled and exits the screen.
      /// </summary>
      protected override void OnCancel()
      {
         base.OnCancel();

         SendClientEvent(MenuEvent.MenuItem.Cancel);
         base.ExitScreen();
      }

      /// <summary>
      /// Event to receive when the unlock, reward or purchase button on the mission card is tapped.
      /// </summary>
      private void MissionActionButton_Tapped(Object sender, UIEvent uiEvent)
      {
         // sound
         _audioPolicy.PlaySound(_buttonSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

         switch (_missionContainer.GetEventType())
         {
            case (UIMissionContainer.EventType.Purchase):
               // calculate the price of all active missions
               int purchasePrice = _missionManager.GetActiveMissionsPrice();

               // show the purchase screen with information from mission manager
               ScreenManager.AddScreen(new PurchaseUIScreen(MenuExit, Localization.String_Purchase, purchasePrice,
                  Localization.String_PurchaseMissionsQuestion, "ui", "levels_ui", new Vector2(2, 2), 0), ControllingPlayer);
               break;

            case (UIMissionContainer.EventType.Reward):
               // sound
               _audioPolicy.PlaySound(_levelRewardSound, 1f, 0.0f, false/*loop*/, true/*UI*/);

               // endow the player the amount of fruits as a reward
               _gameState.DepositCurrency(_rewardAmount);
               // Set to zero after the deposit, so the same reward cannot be paid twice.
               _rewardAmount = 0;
               _missionContainer.HideRewardButton();

               // The ease-out ends in a MissionsOut event, which loads the new missions and eases
               // them back in.
               _missionContainer.StartMissionsEaseOut();

               // assign new missions for the player
               AssignNewMissions();

               SendClientEvent(MenuEvent.MenuItem.FruitUpdated);
               SendClientEvent(MenuEvent.MenuItem.MissionsChanged);
               break;

            case (UIMissionContainer.EventType.Unlock):
               // sound
               _audioPolicy.PlaySound(_levelUnlockSound, 1f, 0.0f, false/*loop*/, true/*UI*/);
               
               // always unlock level succeeding the current level
               _missionContainer.HideUnlockButton();
               if (null != _openedButton)
               {
                  _openedButton.Unblink();
               }
               _gameState.UnlockLevel(_currentLevelId + 1);
               _currentLevelId = _gameState.GetLastUnlockedLevel();

               // engage the related achievement and make sure the server records it based on the level unique name
               _socialManager.GooglePlay_CompleteAchievement(_levelManager.GetLevel(_currentLevelId).UniqueName, true);               

               _levelContainer.ScrollChildToVisible(_currentLevelId);

               UILevelButton currentItem = (UILevelButton)_levelContainer.GetChild(_currentLevelId);
               currentItem.Unlock();

               // assign new missions for the player
               AssignNewMissions();

               SendClientEvent(MenuEvent.MenuItem.MissionsChanged);
               break;

            // Once the missions have eased in, the button bar is chosen again from the new mission
            // state.
            case (UIMissionContainer.EventType.MissionsIn):
               ShowAction();
               break;

            case (UIMissionContainer.EventType.MissionsOut):
               // Order matters: the old missions are removed, the ones just assigned are loaded,
               // and then the ease-in starts.
               _missionContainer.UnsetCurrentMissions();
               _missionContainer.SetCurrentMissions();
               _missionContainer.StartMissionsEaseIn();
               break;
         }
      }

      /// <summary>
      /// After the menu screen is exited
      /// </summary>
      /// <param name="sender">the screen that exited</param>
      /// <param name="menuEvent">the menu event whose item was chosen</param>
      private void MenuExit(object sender, MenuEvent menuEvent)
      {
         MenuEvent.MenuItem item = menuEvent.GetItem();
         switch (item)
         {
            case (MenuEvent.MenuItem.FruitUpdated):
               // The purchase screen may have changed the balance, so the cached stash is read
               // again before the next purchase check.
               _stash = _gameState.GetCurrencyBalance();
               SendClientEvent(item);
               break;

            case (MenuEvent.MenuItem.FruitMultiplierUpdated):
               SendClientEvent(item);
               break;

            case (MenuEvent.MenuItem.PurchaseConfirmed):
               int purchasePrice = _missionManager.GetActiveMissionsPrice();
               // Checked against the cached stash; with too few fruits the purchase screen is
               // shown again rather than the purchase going ahead.
               if (_stash >= purchasePrice)
               {
                  _gameState.WithdrawCurrency(purchasePrice);
                  SendClientEvent(MenuEvent.MenuItem.FruitUpdated);

                  _missionContainer.PurchaseAllMissions();
                  _missionContainer.HidePurchaseButton();
                  _missionContainer.ShowUnlockButton();
                  if (null != _openedButton)
                  {
                     _openedButton.Unblink();
                  }

                  // The level after the current one becomes unlockable, and its button begins to
                  // blink.
                  UILevelButton currentItem = (UILevelButton)_levelContainer.GetChild(_currentLevelId + 1);
                  _blinkInterval = 0;
                  currentItem.SetUnlockable();
                  _levelContainer.ScrollChildToVisible(currentItem);
                  SendClientEvent(MenuEvent.MenuItem.MissionsChanged);
               }
               else
               {
                  ScreenManager.AddScreen(new PurchaseUIScreen(MenuExit, Localization.String_Purchase, purchasePrice,
                  Localization.String_PurchaseMissionsQuestion, "ui", "levels_ui", new Vector2(2, 2), 0), ControllingPlayer);
               }
               break;
         }
      }
      #endregion

         #region Helper Methods
      /// <summary>
      /// Assigns new missions for player on the basis of the last unlocked level.
      /// </summary>
      private void AssignNewMissions()
      {
         bool isLastLevel = _gameState.IsLevelUnlocked(_levelManager.GetLastLevelId());

         // Once every level is open, only reward missions are activated; otherwise the current
         // level's three missions replace all active ones.
         if (isLastLevel)
         {
            _missionManager.ActivateRewardMissions();
         }
         else
         {
            _missionManager.DeactivateAllMissions();
            Level level = _levelManager.GetLevel(_currentLevelId);
            _missionManager.ActivateMission(level.Mission0Id);
            _missionManager.ActivateMission(level.Mission1Id);
            _missionManager.ActivateMission(level.Mission2Id);
         }
         // Saved after every change so the newly assigned missions persist.
         _missionManager.Serialize();
      }
      #endregion
   }
}
