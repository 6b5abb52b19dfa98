/*
 * Shows the daily reward panel: first the reward amount, a description and a spinner, then after a
 * delay either an embedded promo image or the default logo. The reward is credited at the moment
 * that content appears. Activate builds the layout and asks the ad manager for a cached embedded
 * ad, and registers AdManagerCallback only when none is cached yet. DescriptionDelayCompleted,
 * AdDelayCompleted and AdManagerCallback each may call CreateAd, and the shared _adShown flag lets
 * only the first of them through. Update drives both phasers and copies the graphic phaser's value
 * into the alpha of the promo visuals.
 */
using System;
using Renlevan.Common.Localization;
using Microsoft.Xna.Framework;
using AdManagement;
using PlatformSupport;

namespace Renlevan
{
	public class DailyRewardUIScreen : PhoneUIScreen
	{
		private IAdManager _adManager;
		private int _oneTwoThreeSound;
		private IGameState _gameState;
		private string _adUrl;
		private Phaser _delayPhaser;
		private Phaser _graphicPhaser;
		private UIContainer _mainContainer;
		private UIAnimation _spinnerGraphic;
		private UITextButton _rewardButton;
		private UIGraphic _adGraphic;
		private UIText _amountText;
		private UIText _description;
		private UIContainer _rotationContainer;
		private UIContainer _adContainer;
		private UIAnimation _defaultGraphic;
		private UIText _defaultText;
		/// <summary>
		/// Embedded ad data from the ad manager; null until a cached ad is found in Activate or
		/// AdManagerCallback, and set back to null when the ad is reported unavailable.
		/// </summary>
		private EmbeddedAdData _adData;
		/// <summary>
		/// Set when the ad manager reports no ad, so the first delay can show the default logo
		/// without waiting for the second delay.
		/// </summary>
		private bool _adNotAvailable;
		/// <summary>
		/// Set once the first delay ends; until then RewardButton_Tapped ignores taps and
		/// AdManagerCallback only stores its result.
		/// </summary>
		private bool _descriptionDelayCompleted;
		/// <summary>
		/// Guards CreateAd so that whichever of the two delay handlers or the ad callback arrives
		/// first shows the promo, and the others do nothing.
		/// </summary>
		private bool _adShown;
		/// <summary>
		/// Shown in the amount and description texts; CreateAd deposits it and then sets it to
		/// zero, so a repeated CreateAd call cannot pay out twice.
		/// </summary>
		private int _rewardAmount = 20;

		public DailyRewardUIScreen () : base(null)
		{
		}
		
		public override void Activate(bool instancePreserved)
		{
			base.Activate(instancePreserved);
			
			if (!instancePreserved)
			{
				Microsoft.Xna.Framework.Game game=GlobalData.RenlevanGame;
				_delayPhaser = new Phaser();
				// Single-run phaser whose completion calls DescriptionDelayCompleted; the amount,
				// description and spinner stay up until then.
				_delayPhaser.StartIntPhaser (0, 5000, 0, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, DescriptionDelayCompleted);

				_graphicPhaser = new Phaser();
				// Update reads this every frame, so it must exist before the first Update;
				// CreateAd replaces it with a 1000-duration fade when an ad image is shown.
				_graphicPhaser.StartFloatPhaser (0, 0, 1, Phaser.PhaseFunction.Linear);

				_gameState = (IGameState)game.Services.GetService (typeof(IGameState));

				//Create the layout
				_mainContainer = new UIContainer(_contentManager);
				_mainContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
				_mainContainer.SetHAlign (HAlignRule.CenterInContainer, _UIRoot);
				_mainContainer.SetVAlign (VAlignRule.CenterInContainer, _UIRoot);
				_mainContainer.SetLayout (new Vector2 (520,520), FlowRule.NoFlow);
				_mainContainer.DrawRaster = true;
				_mainContainer.AddTo (_UIRoot);

				SetTitle (Localization.String_DailyReward, Color.Teal, _mainContainer);
				
				//Create the menu container
				_rotationContainer = new UIContainer (_contentManager);
				_rotationContainer.SetLayout (new Vector2 (488, 488), FlowRule.NoFlow);
				_rotationContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(0, 8));
				_rotationContainer.SetHAlign(HAlignRule.CenterInContainer, _mainContainer);
				_rotationContainer.SetVAlign(VAlignRule.CenterInContainer, _mainContainer);
				_rotationContainer.BackgroundColor = Color.Transparent;
				_rotationContainer.AddTo(_mainContainer);

				//Stage the rotation container
				_rotationList.Add (_rotationContainer);

				//Create the promo container
				_adContainer = new UIContainer (_contentManager);
				_adContainer.SetLayout (new Vector2 (488, 400), FlowRule.NoFlow);
				_adContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(8, 8));
				_adContainer.SetHAlign(HAlignRule.CenterInContainer, _rotationContainer);
				_adContainer.SetVAlign(VAlignRule.TopInContainer, _rotationContainer);
				_adContainer.BackgroundColor = Color.Black;
				_adContainer.DrawRecessEdge = true;
				_adContainer.AddTo(_rotationContainer);

				// Thanks button at bottom-left; CreateAd enables it once the promo area has been
				// filled.
				_rewardButton = new UITextButton (_contentManager, Localization.String_Thanks, ScreenManager.Font, 240, 80, Color.Turquoise, false);
				_rewardButton.SetHAlign (HAlignRule.LeftInContainer, _rotationContainer);
				_rewardButton.SetVAlign (VAlignRule.BottomInContainer, _rotationContainer);
				_rewardButton.SetClientEvent(RewardButton_Tapped);
				_rewardButton.AddTo (_rotationContainer);

				_oneTwoThreeSound = _audioPolicy.LoadSound ("onetwothreetechno", true);

				_adManager = (IAdManager)game.Services.GetService (typeof(IAdManager));

				// The prefetch is requested before the cache is read; when GetEmbeddedAdData
				// already returns data, the callback is never registered.
				_adManager.CreateService (AdServiceID.RenlevanAd);
				_adManager.PrefetchAd (AdServiceID.RenlevanAd, AdType.Embedded);
				_adData = _adManager.GetEmbeddedAdData (AdServiceID.RenlevanAd);
				
				if (_adData == null) {
					//pre-promo is not already cached
					_adManager.SetClientCallback (AdManagerCallback);
				}
				//else _adData present - promo will be shown after delay
				
				_amountText = new UIText (_contentManager, _rewardAmount.ToString() + Localization.String_FruitSymbol, ScreenManager.Font, Color.LightGreen);
				_amountText.SetHAlign (HAlignRule.CenterInContainer, _adContainer);
				_amountText.SetVAlign (64, VAlignRule.TopInContainer, _adContainer);
				_amountText.SetTextLayout (UIText.UITextLayout.SplitLines);
				_amountText.Scale = new Vector2 (3, 3);
				_amountText.AddTo (_adContainer);

				// The reward amount is substituted into the localized description format.
				_description = new UIText (_contentManager, string.Format(Localization.String_DailyReward_Description, _rewardAmount), ScreenManager.Font, Color.White);
				_description.SetHAlign (HAlignRule.CenterInContainer, _adContainer);
				_description.SetVAlign (-8, VAlignRule.BelowSibling, _amountText);
				_description.SetTextLayout (UIText.UITextLayout.SplitLines);
				_description.Scale = new Vector2 (1, 1);
				_description.AddTo (_adContainer);

				_spinnerGraphic = new UISpinner (_contentManager, new Vector2(1, 1));
				_spinnerGraphic.SetHAlign (HAlignRule.CenterInContainer, _adContainer);
				_spinnerGraphic.SetVAlign (48, VAlignRule.BelowSibling, _description);
				_spinnerGraphic.AddTo (_adContainer);
			}
		}

		public override void Unload()
		{
			// Clearing the callback stops AdManagerCallback from being invoked for this screen
			// after it unloads.
			_adManager.SetClientCallback (null);

			base.Unload ();
		}
		
		/// <summary>
		/// Replaces the placeholder with the promo: removes the spinner, amount and description,
		/// shows the scaled ad image or else the default logo and text, adds an action button when
		/// the ad supplies button text, enables the thanks button and credits the pending reward.
		/// Passing null shows the default logo.
		/// </summary>
		private void CreateAd (EmbeddedAdData adData)
		{
			string adButtonText = null;
			if (adData != null) {
				_adUrl = adData.AdUrl;
				if (adData.AdButtonText != null) {
					adButtonText = adData.AdButtonText.ToUpper();
				}
			}

			// Each removed element is nulled, so a second call skips its removal.
			if (_spinnerGraphic != null) {
				_adContainer.RemoveChild (_spinnerGraphic);
				_spinnerGraphic = null;
			}
			if (_amountText != null) {
				_adContainer.RemoveChild (_amountText);
				_amountText = null;
			}
			if (_description != null) {
				_adContainer.RemoveChild (_description);
				_description = null;
			}

			// Skipped when the default logo is already present.
			if (_defaultGraphic == null) {
				if (adData != null && adData.AdImage != null)
				{
					//Load the promo button
					float availableWidth = _adContainer.GetAvailableWidth (null, null);
					float availableHeight = _adContainer.GetAvailableHeight (null, _rewardButton);
					float graphicWidth = adData.AdImage.Width;
					float graphicHeight = adData.AdImage.Height;
					// Uniform scale that fits the image inside the available area: a 976x400 image
					// with 488 wide and 300 high available gives min(0.5, 0.75) = 0.5, so the
					// image is drawn at 488x200.
					float scale = Math.Min(availableWidth/graphicWidth, availableHeight/graphicHeight);
					
					_graphicPhaser = new Phaser();
					// Fades the ad image from 0 to 1 over 1000; Update applies the value to
					// EffectAlpha.
					_graphicPhaser.StartFloatPhaser (1000, 0, 1, Phaser.PhaseFunction.Linear);
					
					_adGraphic = new UIGraphic(_contentManager);
					_adGraphic.SetGraphic (adData.AdImage);
					_adGraphic.Scale = new Vector2 (scale, scale);
					_adGraphic.SetHAlign (HAlignRule.CenterInContainer, _adContainer);
					_adGraphic.SetVAlign (VAlignRule.TopInContainer, _adContainer);
					_adContainer.AddChild (_adGraphic, 0);
				} else {
					//Show the default logo

					_defaultGraphic = new UIAnimation(_contentManager);
					_defaultGraphic.SetAnimName ("ui", "logo_renlevan", Color.White);
					_defaultGraphic.Scale = new Vector2 (1, 1);
					_defaultGraphic.SetHAlign (HAlignRule.CenterInContainer, _adContainer);
					_defaultGraphic.SetVAlign (-32, VAlignRule.CenterInContainer, _adContainer);
					_defaultGraphic.Scale = new Vector2 (2, 2);
					_adContainer.AddChild(_defaultGraphic, 0);
					
					_defaultText = new UIText (_contentManager, Localization.String_AllaLin, ScreenManager.Font, Color.Orange);
					_defaultText.SetHAlign (HAlignRule.CenterInContainer, _adContainer);
					_defaultText.SetVAlign (VAlignRule.BelowSibling, _defaultGraphic);
					_defaultText.Scale = new Vector2 (2, 2);
					_defaultText.AddTo (_adContainer);
				}
			}
			
			if (adButtonText != null) {
				//Load the buy button
				UITextButton adActionButton = new UITextButton (_contentManager, adButtonText, ScreenManager.Font, 240, 80, Color.Turquoise, true);
				adActionButton.SetHAlign (HAlignRule.RightInContainer, _rotationContainer);
				adActionButton.SetVAlign (VAlignRule.BottomInContainer, _rotationContainer);
				adActionButton.SetClientEvent(AdActionButton_Tapped);
				adActionButton.AddTo (_rotationContainer);
			}
			
			if (_rewardButton != null) {
				_rewardButton.Enable(true); //Safe to touch now
			}
			
			// The reward is credited here rather than on the thanks tap; the day of year is stored
			// under lastrewardday, and FruitUpdated tells the client to refresh its balance.
			if (_rewardAmount > 0) {
				_gameState.DepositCurrency (_rewardAmount);
				_rewardAmount = 0;
				int dayOfYear = DateTime.Today.DayOfYear;
				Settings.WriteSetting<int> ("lastrewardday", dayOfYear);
				SendClientEvent (MenuEvent.MenuItem.FruitUpdated);
			}
		}
		
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			// The delay handlers are callbacks of the delay phaser, so they depend on this call
			// being made each frame.
			_delayPhaser.Update (gameTime);
			_graphicPhaser.Update (gameTime);
			if (_adGraphic != null) {
				_adGraphic.EffectAlpha = _graphicPhaser.CurrentFloat;
			}
			if (_defaultGraphic != null) {
				_defaultGraphic.EffectAlpha = _graphicPhaser.CurrentFloat;
			}
			if (_defaultText != null) {
				_defaultText.EffectAlpha = _graphicPhaser.CurrentFloat;
			}

			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
		}
		
		/// <summary>
		/// First delay handler: shows the promo at once when the ad result is already known,
		/// otherwise restarts the same phaser for a second delay that ends in AdDelayCompleted.
		/// </summary>
		private void DescriptionDelayCompleted (object sender, EventArgs e)
		{
			_descriptionDelayCompleted = true;
			if (_adData != null || _adNotAvailable) {
				_adShown = true;
				CreateAd (_adData);
			} else {
				_delayPhaser.StartIntPhaser (0, 5000, 0, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, AdDelayCompleted);
			}
		}
		
		/// <summary>
		/// Second delay handler: if no ad arrived in the meantime, passes null to CreateAd to show
		/// the default logo.
		/// </summary>
		private void AdDelayCompleted (object sender, EventArgs e)
		{
			//Show the promo since the callback has not since completed
			if (_adData == null && !_adShown) {
				_adShown = true;
				CreateAd (_adData);
			}
		}

		/// <summary>
		/// Plays the closing sound and clears the ad callback before leaving the screen.
		/// </summary>
		protected override void OnCancel ()
		{
			_audioPolicy.PlaySound (_oneTwoThreeSound, 1, 0, false, false);
			_adManager.SetClientCallback (null);
			base.OnCancel();
			
			ExitScreen();
		}
		
		/// <summary>
		/// Ignored until the first delay has completed, so the screen cannot be closed while the
		/// placeholder is up.
		/// </summary>
		protected void RewardButton_Tapped(object sender, UIEvent e)
		{
			if (_descriptionDelayCompleted) {
				_audioPolicy.PlaySound (_buttonSound, 1, 0, false, true);
				OnCancel ();
			}
		}
		
		/// <summary>
		/// Only acts after the promo has been shown.
		/// </summary>
		protected void AdActionButton_Tapped(object sender, UIEvent e)
		{
			if (_adShown) {
				_audioPolicy.PlaySound (_buttonSound, 1, 0, false, true);
				Launcher.LaunchWebBrowser (_adUrl);
			}
		}

		/// <summary>
		/// Handles only OnPromoCached for this ad service; either status records the outcome. The
		/// promo is shown here only when the first delay is over and nothing has been shown yet;
		/// before that delay ends, DescriptionDelayCompleted picks up the stored result.
		/// </summary>
		private void AdManagerCallback (object sender, AdCallback callbackData)
		{
			if (callbackData.eventType == AdCallback.EventType.OnPromoCached) {
				if (callbackData.adService == AdServiceID.RenlevanAd ) {
					switch (callbackData.adStatus) {
						case AdStatus.AdAvailable:
							_adNotAvailable = false;
							_adData = _adManager.GetEmbeddedAdData (AdServiceID.RenlevanAd);
							if (_descriptionDelayCompleted && !_adShown) {
								//Show the promo since the delay has already completed
								_adShown = true;
								CreateAd (_adData);
							} //else allow for a delay
							break;
						case AdStatus.AdNotAvailable:
							_adNotAvailable = true;
							_adData = null;
							if (_descriptionDelayCompleted && !_adShown) {
								//Show the promo since the delay has already completed
								_adShown = true;
								CreateAd (_adData);
							} //else allow for a delay
							break;
					}
				}
			}
		}
	}
}
