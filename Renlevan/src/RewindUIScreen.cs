/*
 * Asks whether to rewind and offers three choices: a paid rewind, a give-up button and,
 * optionally, a free rewind. The paid price depends on the rewind count, less a discount set by
 * the stash level. The buttons start inactive and are enabled by a timed phaser, while a second
 * looping phaser pulses the heart icon and plays the heartbeat. Paying withdraws currency when the
 * cached balance covers the price; otherwise it opens StashUIScreen for the shortfall and
 * refreshes the balance through MenuExit. Each choice is reported to the client as a MenuEvent
 * before the screen exits.
 */
using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using PlatformSupport;
using Renlevan.Common.Localization;

namespace Renlevan
{
	public class RewindUIScreen : PhoneUIScreen
	{
		private IGameState _gameState;
		private IStashManager _stashManager;

		private UIAnimation _graphicIcon;
		private UIPurchaseButton _rewindButton;
		private UITextButton _cancelButton;
		private UIGraphicLabelTextButton _freeButton;

		int _price;
		int _undiscountedPrice;
		int _discountPercent;
		/// <summary>
		/// Balance cached at construction; refreshed only by a purchase or by a FruitUpdated result
		/// from the stash screen.
		/// </summary>
		int _stash;
		bool _freeRewind;

		private Phaser _inactivePhaser;
		private Phaser _graphicPhaser;
		
		private int _heartBeatSound;

		public RewindUIScreen(EventHandler<MenuEvent> clientEvent, int rewindCount, bool freeRewind) : base(clientEvent)
		{
			Game game=GlobalData.RenlevanGame;
			_gameState = (IGameState)game.Services.GetService(typeof(IGameState));
			_stash = _gameState.GetCurrencyBalance();
			_stashManager = (IStashManager)game.Services.GetService (typeof(IStashManager));
			// The back button stays off until ActivateButtons enables it after the inactive delay.
			_backButtonEnabled = false; //disable back button support - use explicit quit menu item instead
			SetRewindParams (rewindCount, freeRewind);
		}
		
		/// <summary>
		/// Sets no price or free-rewind flag; SetRewindParams must run before Activate, because
		/// Activate builds the price label from _price and the free button from _freeRewind.
		/// </summary>
		public RewindUIScreen ()
		{
			Game game=GlobalData.RenlevanGame;
			_gameState = (IGameState)game.Services.GetService(typeof(IGameState));
			_stash = _gameState.GetCurrencyBalance();
			_stashManager = (IStashManager)game.Services.GetService (typeof(IStashManager));
		}
		
		public void SetRewindParams (int rewindCount, bool freeRewind)
		{
			_undiscountedPrice = GetRewindPrice (rewindCount);
			_discountPercent = GetRewindDiscountPercent ();
			// The discount is rounded up, so the price rounds down: rewindCount 3 gives 40, a 20%
			// discount gives ceil(8.0) = 8 and a price of 32; a price of 5 at 10% gives ceil(0.5)
			// = 1 and a price of 4.
			int discountAmount = (int)Math.Ceiling (_undiscountedPrice * _discountPercent / 100.0f);
			_price = _undiscountedPrice - discountAmount;
			_freeRewind = freeRewind;
		}
		
		public override void Activate(bool instancePreserved)
		{
			base.Activate(instancePreserved);
			
			if (!instancePreserved)
			{
				//Load the sound
				_heartBeatSound = _audioPolicy.LoadSound ("heartbeat", false);

				_inactivePhaser = new Phaser();
				// The buttons stay inactive for the 1500 delay, then ActivateButtons enables them.
				_inactivePhaser.StartIntPhaser (0, 1500, 0, 1, Phaser.PhaseFunction.Linear, Phaser.PhaseRoutine.Single, ActivateButtons);

				//Create the layout
				UIContainer layoutContainer = new UIContainer(_contentManager);
				layoutContainer.SetDefaultSpacing(new Vector2(16, 16), new Vector2(8, 8));
				layoutContainer.SetHAlign (HAlignRule.CenterInContainer, _UIRoot);
				layoutContainer.SetVAlign (VAlignRule.CenterInContainer, _UIRoot);
				layoutContainer.SetLayout (new Vector2 (432,432), FlowRule.NoFlow);
				layoutContainer.DrawRaster = true;
				layoutContainer.AddTo (_UIRoot);

				SetTitle (Localization.String_RewindSnakeQuestion, Color.Teal, layoutContainer);

				//Create the menu container
				UIContainer _menuContainer = new UIContainer (_contentManager);
				_menuContainer.SetLayout (new Vector2 (400, 400), FlowRule.NoFlow);
				_menuContainer.SetDefaultSpacing(new Vector2(0, 0), new Vector2(8, 8));
				_menuContainer.SetHAlign(HAlignRule.CenterInContainer, layoutContainer);
				_menuContainer.SetVAlign(VAlignRule.CenterInContainer, layoutContainer);
				_menuContainer.BackgroundColor = Color.Transparent;
				_menuContainer.AddTo(layoutContainer);

				//Stage the rotation container
				_rotationList.Add (_menuContainer);

				//Create the Cancel Button
				_cancelButton = new UITextButton (_contentManager, Localization.String_GiveUp, ScreenManager.Font, 196, 80, new Color(255, 100, 100), false);
				_cancelButton.SetHAlign (HAlignRule.RightInContainer, _menuContainer);
				_cancelButton.SetVAlign (VAlignRule.BottomInContainer, _menuContainer);
				_cancelButton.SetClientEvent(CancelButton_Tapped);
				_cancelButton.AddTo (_menuContainer);

				//Create the Purchase Button
				_rewindButton = new UIPurchaseButton (_contentManager, Localization.String_Rewind, _price.ToString() + Localization.String_FruitSymbol, ScreenManager.Font, 196, 
				                                      Color.LightGreen, Color.White, Color.LightGreen, false);
				_rewindButton.SetHAlign (HAlignRule.LeftInContainer, _menuContainer);
				_rewindButton.SetVAlign (VAlignRule.BottomInContainer, _menuContainer);
				_rewindButton.SetClientEvent(PurchaseButton_Tapped);
				_rewindButton.AddTo (_menuContainer);


				// The icon area takes the height left above the purchase button.
				float graphicAvailableHeight = _menuContainer.GetAvailableHeight (null, _rewindButton);
				UIContainer graphicContainer = new UIContainer(_contentManager);
				graphicContainer.SetSize(new Vector2(400, graphicAvailableHeight));
				graphicContainer.SetHAlign (HAlignRule.CenterInContainer, _menuContainer);
				graphicContainer.SetVAlign (VAlignRule.TopInContainer, _menuContainer);
				graphicContainer.AddTo (_menuContainer);

				_graphicIcon = new UIAnimation(_contentManager);
				_graphicIcon.SetAnimName ("ui", "rewindheart_ui");
				_graphicIcon.Scale = new Vector2 (3, 3);
				_graphicIcon.SetHAlign (HAlignRule.CenterInContainer, graphicContainer);
				// Raised by 40 when the free button needs the bottom of the same container.
				_graphicIcon.SetVAlign (_freeRewind ? (-40) : 0, VAlignRule.CenterInContainer, graphicContainer);
				_graphicIcon.AddTo (graphicContainer);

				_graphicPhaser = new Phaser ();
				// Loops the icon scale between 3 and 2.5 with smoothstep and passes HeartBeat as
				// the phaser callback, so the sound follows the pulse.
				_graphicPhaser.StartFloatPhaser (0, 1000, 3, 2.5f, Phaser.PhaseFunction.SmoothStep, Phaser.PhaseRoutine.Loop, HeartBeat);

				if (_freeRewind) {
					string text = Localization.String_UseFreeRewind;
					_freeButton = new UIGraphicLabelTextButton (_contentManager, null, text, ScreenManager.Font, "mysterybox", new Vector2 (400, 80), Color.Teal, Color.White, Color.White, false, Vector2.Zero);
					_freeButton.SetHAlign (HAlignRule.CenterInContainer, graphicContainer);
					_freeButton.SetVAlign (VAlignRule.BottomInContainer, graphicContainer);
					_freeButton.SetClientEvent (FreeButton_Tapped);
					_freeButton.AddTo (graphicContainer);
				}

				// A red banner rotated -45 degrees over the top-left corner shows the discount
				// percent, only when a discount applies.
				if (_discountPercent > 0) {
					UIContainer strikeRectContainer = new UIContainer (_contentManager);
					strikeRectContainer.SetDefaultSpacing(new Vector2(16, 4), Vector2.Zero);
					strikeRectContainer.SetSize(new Vector2(256, 96));
					strikeRectContainer.SetHAlign (-100, HAlignRule.LeftInContainer, graphicContainer);
					strikeRectContainer.SetVAlign (-16, VAlignRule.TopInContainer, graphicContainer);
					strikeRectContainer.EffectRotation = MathHelper.ToRadians (-45);
					strikeRectContainer.BackgroundColor = Color.Red;
					strikeRectContainer.AddTo (graphicContainer);
					UIText strikeText = new UIText (_contentManager, string.Format(Localization.String_NDiscount, _discountPercent), ScreenManager.Font, Color.White);
					strikeText.Scale = new Vector2 (1.8f, 1.8f);
					strikeText.SetHAlign (HAlignRule.CenterInContainer, strikeRectContainer);
					strikeText.SetVAlign (VAlignRule.BottomInContainer, strikeRectContainer);
					strikeText.SetTextLayout (UIText.UITextLayout.DownScaleToFitX);
					strikeText.AddTo (strikeRectContainer);
				}
			}
		}
		
		private void ActivateButtons(object sender, EventArgs e)
		{
			EnableBackButton (true);
			_rewindButton.Enable (true);
			_cancelButton.Enable (true);
			if (_freeButton != null) {
				_freeButton.Enable (true);
			}
		}
		
		private void HeartBeat (object sender, EventArgs e)
		{
			_audioPolicy.PlaySound (_heartBeatSound, 1, 0, false, true);
		}
		
		public override void Update (GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update (gameTime, otherScreenHasFocus, coveredByOtherScreen);
		
			// The pulse and the activation delay pause while another screen, such as the stash
			// screen, is on top.
			if (!otherScreenHasFocus && !coveredByOtherScreen) {
				_graphicPhaser.Update (gameTime);
				_graphicIcon.Scale = new Vector2 (_graphicPhaser.CurrentFloat, _graphicPhaser.CurrentFloat);
				_inactivePhaser.Update (gameTime);
			}
		}
		
		protected override void OnCancel ()
		{
			base.OnCancel();
			
			//Drop Through
			SendClientEvent(MenuEvent.MenuItem.Cancel);
			ExitScreen();
		}
		
		protected void CancelButton_Tapped(object sender, UIEvent e)
		{
			OnCancel ();
		}
		
		protected void PurchaseButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound (_buttonSound, 1, 0, false, true);

			// Not enough currency: opens the stash screen for the shortfall, so a price of 32 with
			// 20 held asks for 12, and this screen stays open.
			if (_price > _stash) {
				//Launch the stash screen
				ScreenManager.AddScreen (new StashUIScreen(MenuExit, _price - _stash), ControllingPlayer);
			} else {
				// Stores the value WithdrawCurrency returns, reports the balance change before the
				// rewind, then exits.
				_stash = _gameState.WithdrawCurrency(_price);
				SendClientEvent (MenuEvent.MenuItem.FruitUpdated);
				SendClientEvent (MenuEvent.MenuItem.Rewind);
				ExitScreen ();
			}
		}
		
		protected void FreeButton_Tapped(object sender, UIEvent e)
		{
			_audioPolicy.PlaySound (_buttonSound, 1, 0, false, true);
			// No currency changes here; the client acts on FreeRewind.
			SendClientEvent (MenuEvent.MenuItem.FreeRewind);
			ExitScreen ();
		}

		/// <summary>
		/// Result handler for StashUIScreen: refreshes the cached balance and forwards
		/// FruitUpdated, forwards FruitMultiplierUpdated, and ignores any other item.
		/// </summary>
		private void MenuExit(object sender, MenuEvent menuEvent)
		{
			MenuEvent.MenuItem menuItem = menuEvent.GetItem ();
			
			switch (menuItem)
			{
				case MenuEvent.MenuItem.Undefined:
					break; //Do nothing
				case MenuEvent.MenuItem.FruitUpdated:
					//fruit count was updated
					_stash = _gameState.GetCurrencyBalance();
					SendClientEvent (menuItem);
					break;

				case MenuEvent.MenuItem.FruitMultiplierUpdated:
					//fruit multiplier count was updated
					SendClientEvent (menuItem);
					break;
			}
		}

		private int GetRewindPrice (int rewindCount)
		{
			int[] rewindPrice = {5,10,20,40,80,150,300,600,1200,2500,5000,10000};
			// The index is clamped to the table: counts of 0 or below give 5, 11 or more give
			// 10000, and 3 gives 40.
			int priceIndex = MathHelper.Clamp (rewindCount, 0, rewindPrice.Length-1); //Clamp will hopefully never be needed
			int price = rewindPrice[priceIndex];

			return price;
		}

		private int GetRewindDiscountPercent ()
		{
			int percent = 0;
			int discountLevel = _stashManager.GetItemLevel ("rewind_discount");
			// Level 3 gives 30%; no cap is applied here, so level 10 would give 100% and a price
			// of 0.
			percent = discountLevel * 10; //10% per level
			return percent;
		}
	}
}
