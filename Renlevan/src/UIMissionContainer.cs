/*
 * Shows a 400 by 400 black panel with a centred mission title and one row for each of the three
 * active missions from the mission manager. Each row has a checkbox and a gray, line-wrapped
 * description. Each row also has its own Phaser, whose current vector is copied in Update to both
 * the checkbox and the text as EffectPosition, so the rows can slide in from the right and out to
 * the left one after another. An optional bottom button (purchase, reward or unlock) can be shown
 * with a text beside it, or a plain description can be shown instead. Button taps and finished
 * slides store an EventType and then call the single handler given to the constructor, which reads
 * GetEventType to tell them apart.
 */
using System;
using Renlevan.Common.Localization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using PlatformSupport;

namespace Renlevan
{
	public class UIMissionContainer : UIContainer
	{
		/// <summary>
		/// Stored in _eventType just before the client handler is called; None is only seen before
		/// the first tap or finished slide.
		/// </summary>
		public enum EventType
		{
			None,
			
			Purchase,
			Reward,
			Unlock,

			MissionsIn,
			MissionsOut
		}
		private IGameState _gameState;
		private ILevelManager _levelManager;
		private IMissionManager _missionManager;
		private SpriteFont _font;
		private Level _level;

		/// <summary>
		/// Slide offsets in pixels added to each row's laid-out position: rows leave toward -400 on
		/// x and arrive from +400.
		/// </summary>
		private Vector2 _easeOutVector = new Vector2(-400, 0);
		private Vector2 _easeInVector = new Vector2(400, 0);
		
		private static Color _grayColor = new Color(180, 180, 180);
		
		private bool _showProgress;
		private UIPurchaseButton _purchaseButton;
		private UIPurchaseButton _unlockButton;
		private UIPurchaseButton _rewardButton;
		private UIText _actionDescription;
		private Phaser _mission0Phaser;
		private Phaser _mission1Phaser;
		private Phaser _mission2Phaser;
		/// <summary>
		/// Last reason the client handler was called; the animation events pass a null UIEvent, so
		/// this is the only way the client can tell MissionsIn from MissionsOut.
		/// </summary>
		private EventType _eventType;
		/// <summary>
		/// May be null; every forwarding method checks it before calling.
		/// </summary>
		private EventHandler<UIEvent> _clientEvent;

		private UIText _missionTitle;
		private UIText _mission0Text;
		private UIText _mission1Text;
		private UIText _mission2Text;

		private UIAnimation _mission0CheckBox;
		private UIAnimation _mission1CheckBox;
		private UIAnimation _mission2CheckBox;
		
		public UIMissionContainer (ContentManager contentManager, SpriteFont font, int levelId, bool showProgress, EventHandler<UIEvent> clientEvent)
			: base (contentManager)
		{
			_clientEvent = clientEvent;
            
			_font = font;
			_showProgress = showProgress;
			_mission0Phaser = new Phaser();
			_mission1Phaser = new Phaser();
			_mission2Phaser = new Phaser();

			// The phasers are started here so that Update, which reads CurrentVector2 on every
			// frame, has a value whose end point is the unshifted position.
			_mission0Phaser.StartVector2Phaser (0, _easeInVector, Vector2.Zero, Phaser.PhaseFunction.SmoothStep);
			_mission1Phaser.StartVector2Phaser (0, _easeInVector, Vector2.Zero, Phaser.PhaseFunction.SmoothStep);
			_mission2Phaser.StartVector2Phaser (0, _easeInVector, Vector2.Zero, Phaser.PhaseFunction.SmoothStep);

			SetSize(new Vector2(400, 400));
			SetDefaultSpacing(new Vector2(12, 16), new Vector2(8, 8));
			BackgroundColor = Color.Black;
			
            
			Game renlevanGame = PlatformSupport.GlobalData.RenlevanGame;

			// These casts assume the services were registered on the global game object before
			// this panel is built.
			_gameState = (IGameState)renlevanGame.Services.GetService (typeof(IGameState));
			_missionManager = (IMissionManager)renlevanGame.Services.GetService (typeof(IMissionManager));
			_levelManager = (ILevelManager)renlevanGame.Services.GetService (typeof(ILevelManager));

			_level = _levelManager.GetLevel(levelId);
            
			//Content
			//Missions titles
			_missionTitle = new UIText (_contentManager, Localization.String_Missions, _font, Color.White);
			_missionTitle.Scale = new Vector2(1.5f);
			_missionTitle.SetHAlign(HAlignRule.CenterInContainer, this);
			_missionTitle.SetVAlign(VAlignRule.TopInContainer, this);
			_missionTitle.AddTo (this);                      

			// Must come after the title is added, because the first checkbox is aligned below
			// _missionTitle.
			SetCurrentMissions();
		}

		/// <summary>
		/// Rows are built top to bottom because each checkbox anchors below the previous row's text
		/// (the first one below the title), and each text sits 4 to the right of its checkbox.
		/// UnsetCurrentMissions removes these children, and this method rebuilds them from the
		/// current active missions.
		/// </summary>
		public void SetCurrentMissions(){
			//Checkbox and text mission #1
			_mission0CheckBox = new UIAnimation(_contentManager);
			_mission0CheckBox.SetAnimName("ui", GetMissionCheckboxIconName(0));
			_mission0CheckBox.SetHAlign(HAlignRule.LeftInContainer, this);
			_mission0CheckBox.SetVAlign(-2, VAlignRule.BelowSibling, _missionTitle);
			_mission0CheckBox.AddTo(this);

			// Measured once from the first checkbox and reused for all three rows, which share the
			// same left-aligned checkbox layout; the result is widened by 6.
			float textWidth = GetAvailableWidth(_mission0CheckBox) + 3*2;

			_mission0Text = new UIText (_contentManager, GetMissionDescription(0, _showProgress), _font, _grayColor);
			_mission0Text.SetHAlign(4, HAlignRule.RightOfSibling, _mission0CheckBox);
			_mission0Text.SetVAlign(-2, VAlignRule.TopOfSibling, _mission0CheckBox);
			_mission0Text.SetAvailableWidth (textWidth);
			_mission0Text.SetTextLayout(UIText.UITextLayout.SplitLines);
			_mission0Text.Scale = new Vector2(1.0f);
			_mission0Text.AddTo (this);  
			
			//Mission #2
			_mission1CheckBox = new UIAnimation(_contentManager);
			_mission1CheckBox.SetAnimName("ui", GetMissionCheckboxIconName(1));
			_mission1CheckBox.SetHAlign(HAlignRule.LeftInContainer, this);
			_mission1CheckBox.SetVAlign(6, VAlignRule.BelowSibling, _mission0Text);
			_mission1CheckBox.AddTo(this);

			_mission1Text = new UIText (_contentManager, GetMissionDescription(1, _showProgress), _font, _grayColor);
			_mission1Text.SetHAlign(4, HAlignRule.RightOfSibling, _mission1CheckBox);
			_mission1Text.SetVAlign(-2, VAlignRule.TopOfSibling, _mission1CheckBox);
			_mission1Text.SetAvailableWidth (textWidth);
			_mission1Text.SetTextLayout(UIText.UITextLayout.SplitLines);
			_mission1Text.Scale = new Vector2(1.0f);
			_mission1Text.AddTo (this);
            
			//Mission #3
			_mission2CheckBox = new UIAnimation(_contentManager);
			_mission2CheckBox.SetAnimName("ui", GetMissionCheckboxIconName(2));
			_mission2CheckBox.SetHAlign(HAlignRule.LeftInContainer, this);
			_mission2CheckBox.SetVAlign(6, VAlignRule.BelowSibling, _mission1Text);
			_mission2CheckBox.AddTo(this);

			_mission2Text = new UIText (_contentManager, GetMissionDescription(2, _showProgress), _font, _grayColor);
			_mission2Text.SetHAlign(4, HAlignRule.RightOfSibling, _mission2CheckBox);
			_mission2Text.SetVAlign(-2, VAlignRule.TopOfSibling, _mission2CheckBox);
			_mission2Text.SetAvailableWidth (textWidth);
			_mission2Text.SetTextLayout(UIText.UITextLayout.SplitLines);
			_mission2Text.Scale = new Vector2(1.0f);
			_mission2Text.AddTo (this);
            
		}

		/// <summary>
		/// Update dereferences all six row fields on every frame, so SetCurrentMissions must run
		/// again before the next Update after this.
		/// </summary>
		public void UnsetCurrentMissions(){
			RemoveChild(_mission0CheckBox);
			RemoveChild(_mission0Text);

			_mission0CheckBox = null;
			_mission0Text = null;

			RemoveChild(_mission1CheckBox);
			RemoveChild(_mission1Text);

			_mission1CheckBox = null;
			_mission1Text = null;
			
			RemoveChild(_mission2CheckBox);
			RemoveChild(_mission2Text);

			_mission2CheckBox = null;
			_mission2Text = null;
		}

		/// <summary>
		/// Description D and status S give "D S" when progress display is on, otherwise just D.
		/// </summary>
		private string GetMissionDescription(int activeMissionIndex, bool showProgress)
		{
			Mission mission = _missionManager.GetActiveMission(activeMissionIndex);

			string description = mission.GetDescription();

			if (_showProgress)
				description +=  " " + mission.GetStatus ();

			return description;
		}

		/// <summary>
		/// A purchased mission shows as ticked just like a completed one.
		/// </summary>
		private string GetMissionCheckboxIconName(int activeMissionIndex){
			string checkboxIconName = "checkbox_off";

			Mission mission = _missionManager.GetActiveMission(activeMissionIndex);
			
			if (mission.IsCompleted || mission.IsPurchased)
				checkboxIconName = "checkbox_on";
			
			return checkboxIconName;
		}

		/// <summary>
		/// Completed missions get IsPurchased false and unfinished ones true, so every mission ends
		/// up ticked by one flag or the other. The texts are refreshed and the positions are
		/// recalculated in row order, because a new text can wrap to a different height and each
		/// lower row is anchored to the text above it.
		/// </summary>
		public void PurchaseAllMissions(){
			Mission mission;

			mission = _missionManager.GetActiveMission(0);
			mission.IsPurchased = !mission.IsCompleted;
			_mission0CheckBox.SetAnimName("ui", "checkbox_on");
			_mission0Text.SetText(GetMissionDescription (0,_showProgress), _grayColor);

			mission = _missionManager.GetActiveMission(1);
			mission.IsPurchased = !mission.IsCompleted;
			_mission1CheckBox.SetAnimName("ui", "checkbox_on");
			_mission1Text.SetText(GetMissionDescription (1,_showProgress), _grayColor);
			
			mission = _missionManager.GetActiveMission(2);
			mission.IsPurchased = !mission.IsCompleted;
			_mission2CheckBox.SetAnimName("ui", "checkbox_on");
			_mission2Text.SetText(GetMissionDescription (2,_showProgress), _grayColor);

			_mission0CheckBox.CalculateDrawPosition(this);
			_mission0Text.CalculateDrawPosition(this);
			_mission1CheckBox.CalculateDrawPosition(this);
			_mission1Text.CalculateDrawPosition(this);
			_mission2CheckBox.CalculateDrawPosition(this);
			_mission2Text.CalculateDrawPosition(this);
		}

		/// <summary>
		/// The first timing argument grows by 100 per row while the second stays at 500, so the
		/// rows move in sequence; on ease-in the completion callback is attached to row 2.
		/// </summary>
		public void StartMissionsEaseIn(){
			_mission0Phaser.StartVector2Phaser (0, 500, _easeInVector, Vector2.Zero, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single, null);
			_mission1Phaser.StartVector2Phaser (100, 500, _easeInVector, Vector2.Zero, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single, null);
			_mission2Phaser.StartVector2Phaser (200, 500, _easeInVector, Vector2.Zero, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single, MissionEaseInCompleted);
		}

		/// <summary>
		/// On ease-out the completion callback is attached to row 0 rather than the last row.
		/// </summary>
		public void StartMissionsEaseOut(){
			_mission0Phaser.StartVector2Phaser (0, 500, Vector2.Zero, _easeOutVector, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single, MissionEaseOutCompleted);
			_mission1Phaser.StartVector2Phaser (100, 500, Vector2.Zero, _easeOutVector, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single, null);
			_mission2Phaser.StartVector2Phaser (200, 500, Vector2.Zero, _easeOutVector, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Single, null);
		}

		public void ShowPurchaseButton(string price){
			// The price text gets the fruit symbol appended, so a price of "5" shows as "5"
			// followed by that symbol.
			_purchaseButton = new UIPurchaseButton (_contentManager, Localization.String_Purchase, price+Localization.String_FruitSymbol, _font, 190, Color.LightGreen, Color.White, Color.LightGreen, true);
			_purchaseButton.SetHAlign(HAlignRule.LeftInContainer, this);
			_purchaseButton.SetVAlign(VAlignRule.BottomInContainer, this);
			_purchaseButton.SetClientEvent (PurchaseButton_Tapped);
			_purchaseButton.AddTo (this);

			_actionDescription = new UIText (_contentManager, Localization.String_PurchaseAllMissions, _font, Color.White);
			// The explanation sits to the right of the button, centred on it vertically, and wraps
			// within 8 more than the width left beside the button.
			_actionDescription.SetAvailableWidth(8 + GetAvailableWidth(_purchaseButton));
			_actionDescription.SetHAlign(HAlignRule.RightOfSibling, _purchaseButton);
			_actionDescription.SetVAlign(VAlignRule.CenterOfSibling, _purchaseButton);
			_actionDescription.SetTextLayout(UIText.UITextLayout.SplitLines);
			_actionDescription.AddTo (this);
		}
		
		public void HidePurchaseButton(){
			// Whichever text _actionDescription currently holds is removed, whether it was created
			// by this button or by ShowDescription.
			RemoveChild(_purchaseButton);
			RemoveChild(_actionDescription);
			
			_purchaseButton = null;
			_actionDescription = null;
		}

		public void ShowRewardButton(int rewardAmount){
			// The label is the localized format string with the reward amount filled in; no price
			// text is passed.
			_rewardButton = new UIPurchaseButton (_contentManager, string.Format(Localization.String_GetNFruit, rewardAmount), null, _font, 190, Color.Turquoise, Color.White, Color.Green, true);
			_rewardButton.SetHAlign(HAlignRule.LeftInContainer, this);
			_rewardButton.SetVAlign(VAlignRule.BottomInContainer, this);
			_rewardButton.SetClientEvent (RewardButton_Tapped);
			_rewardButton.AddTo (this);
			
			_actionDescription = new UIText (_contentManager, Localization.String_RewardAvailable, _font, Color.Orange);
			_actionDescription.SetAvailableWidth(8 + GetAvailableWidth(_rewardButton));
			_actionDescription.SetHAlign(HAlignRule.RightOfSibling, _rewardButton);
			_actionDescription.SetVAlign(VAlignRule.CenterOfSibling, _rewardButton);
			_actionDescription.SetTextLayout(UIText.UITextLayout.SplitLines);
			_actionDescription.AddTo (this);
		}
		
		public void HideRewardButton(){
			RemoveChild(_rewardButton);
			RemoveChild(_actionDescription);
			
			_rewardButton = null;
			_actionDescription = null;
		}

		public void ShowUnlockButton(){
			// Same layout as the other buttons, without a price.
			_unlockButton = new UIPurchaseButton (_contentManager, Localization.String_Unlock, null, _font, 196, Color.Turquoise, Color.White, Color.LightGreen, true);
			_unlockButton.SetHAlign(HAlignRule.LeftInContainer, this);
			_unlockButton.SetVAlign(VAlignRule.BottomInContainer, this);
			_unlockButton.SetClientEvent (UnlockButton_Tapped);
			_unlockButton.AddTo (this);
			
			_actionDescription = new UIText (_contentManager, Localization.String_NewLevelUnlocked, _font, Color.Orange);
			_actionDescription.SetAvailableWidth(8 + GetAvailableWidth(_unlockButton));
			_actionDescription.SetHAlign(HAlignRule.RightOfSibling, _unlockButton);
			_actionDescription.SetVAlign(VAlignRule.CenterOfSibling, _unlockButton);
			_actionDescription.SetTextLayout(UIText.UITextLayout.SplitLines);
			_actionDescription.AddTo (this);
		}
		
		public void HideUnlockButton(){
			RemoveChild(_unlockButton);
			RemoveChild(_actionDescription);
			
			_unlockButton = null;
			_actionDescription = null;
		}

		/// <summary>
		/// If an action text already exists, for example beside a button, only its text and colour
		/// change and it keeps its button-relative layout. Otherwise a new text is created that
		/// wraps across the panel's full available width, centred at the bottom.
		/// </summary>
		public void ShowDescription(string text, Color color){
			if (_actionDescription == null){
				_actionDescription = new UIText (_contentManager, text, _font, color);
				_actionDescription.SetAvailableWidth(GetAvailableWidth());
				_actionDescription.SetHAlign(HAlignRule.CenterInContainer, this);
				_actionDescription.SetVAlign(VAlignRule.BottomInContainer, this);
				_actionDescription.SetTextLayout(UIText.UITextLayout.SplitLines);
				_actionDescription.AddTo (this);
			} else {
				_actionDescription.SetText(text, color);
			}
		}

		/// <summary>
		/// All five queries run before branching. When the missions belong to a level: all
		/// completed gives the orange unlock notice; otherwise the count is formatted into the
		/// singular string for 1 or the plural string otherwise, e.g. 2 uncompleted gives the
		/// plural text with 2. When they belong to no level (-1): the reward notice shows if the
		/// last level is still locked or any active mission is done; otherwise a prompt to complete
		/// missions shows.
		/// </summary>
		public void ShowAutoDescriptionWithoutAction(){
			bool belongsToLevel = (_gameState.MissionsBelongToLevel(GlobalData.RenlevanGame) != -1) ;
			bool allMissionsCompleted = _missionManager.IsAllActiveMissionsCompleted();
			int uncompletedMissionCount = _missionManager.GetUncompletedMissionCount();
			bool lastLevelUnlocked = _gameState.IsLevelUnlocked(_levelManager.GetLastLevelId());
			bool anyActiveMissionCompleted = _missionManager.IsAnyActiveMissionCompleted();
			string text;

			if (belongsToLevel){
				if(allMissionsCompleted){
					ShowDescription(Localization.String_NewLevelUnlocked, Color.Orange);
				} else{
					if (uncompletedMissionCount == 1){
						text = Localization.String_Complete1MissionToUnlockLevel;
					} else{
						text = Localization.String_CompleteNMissionsToUnlockLevel;
					}
					ShowDescription(string.Format(text, uncompletedMissionCount), Color.White);
				}
			} else {
				if (!lastLevelUnlocked || anyActiveMissionCompleted){
					ShowDescription(Localization.String_RewardAvailable, Color.Orange);
				} else {
					ShowDescription(Localization.String_CompleteMissionsToClaimReward, Color.White);
				}
			}
		}

		public void HideDescription(){
			RemoveChild(_actionDescription);
			_actionDescription = null;
		}

		public EventType GetEventType(){
			return _eventType;
		}

		/// <summary>
		/// _eventType is set before forwarding so the client's GetEventType call inside the handler
		/// already sees Purchase; the button's own UIEvent is passed on with this panel as sender.
		/// </summary>
		protected void PurchaseButton_Tapped (object sender, UIEvent clientEvent)
		{
			_eventType = EventType.Purchase;
			if (_clientEvent != null)
				_clientEvent (this, clientEvent);
		}
		
		protected void RewardButton_Tapped (object sender, UIEvent clientEvent)
		{
			_eventType = EventType.Reward;
			
			if (_clientEvent != null)
				_clientEvent (this, clientEvent);
		}

		protected void UnlockButton_Tapped (object sender, UIEvent clientEvent)
		{
			_eventType = EventType.Unlock;
			
			if (_clientEvent != null)
				_clientEvent (this, clientEvent);
		}
		/// <summary>
		/// Finished-slide events forward a null UIEvent, unlike the button taps.
		/// </summary>
		protected void MissionEaseInCompleted(object sender, EventArgs eventArgs){
			_eventType = EventType.MissionsIn;
			if (_clientEvent != null)
				_clientEvent (this, null);
		}
		
		protected void MissionEaseOutCompleted(object sender, EventArgs eventArgs){
			_eventType = EventType.MissionsOut;
			if (_clientEvent != null)
				_clientEvent (this, null);
		}
		
		/// <summary>
		/// Rebuilds every localized string, then calls ShowAutoDescriptionWithoutAction, which
		/// through ShowDescription overwrites any current action text, including one beside a
		/// button. Child positions are recalculated last because the new strings can wrap
		/// differently.
		/// </summary>
		public override void LanguageChanged ()
		{
			_missionTitle.SetText(Localization.String_Missions, Color.White);

			Mission mission0 = _missionManager.GetActiveMission(0);
			Mission mission1 = _missionManager.GetActiveMission(1);
			Mission mission2 = _missionManager.GetActiveMission(2);

			string mission0Text = mission0.GetDescription();
			string mission1Text = mission1.GetDescription();
			string mission2Text = mission2.GetDescription();

			if (_showProgress)
			{
				mission0Text += " " + mission0.GetStatus ();
				mission1Text += " " + mission1.GetStatus ();
				mission2Text += " " + mission2.GetStatus ();
			}
			
			_mission0Text.SetText (mission0Text, Color.LightGray);
			_mission1Text.SetText (mission1Text, Color.LightGray);
			_mission2Text.SetText (mission2Text, Color.LightGray);

			ShowAutoDescriptionWithoutAction();

			CalculateChildDrawPositions ();
		}

		/// <summary>
		/// Base update runs first, then each phaser is advanced and its single offset is applied to
		/// both the checkbox and the text, so a row always moves as one unit.
		/// </summary>
		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);
			
			_mission0Phaser.Update (gameTime);
			_mission0Text.EffectPosition = _mission0Phaser.CurrentVector2;
			_mission0CheckBox.EffectPosition = _mission0Phaser.CurrentVector2;

			_mission1Phaser.Update (gameTime);
			_mission1Text.EffectPosition = _mission1Phaser.CurrentVector2;
			_mission1CheckBox.EffectPosition = _mission1Phaser.CurrentVector2;

			_mission2Phaser.Update (gameTime);
			_mission2Text.EffectPosition = _mission2Phaser.CurrentVector2;
			_mission2CheckBox.EffectPosition = _mission2Phaser.CurrentVector2;
		}
	}
}
