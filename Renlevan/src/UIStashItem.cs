/*
 * Builds one row of a stash list: an icon, title and description that toggle folding when tapped,
 * plus purchase controls. An item with more than one level gets an upgrade button and a level
 * progress bar. Any other item gets a purchase button and, when a group setting name is given, an
 * activate button. Every child tap sets _eventType and re-raises a Tap gesture from the row, so
 * the listener reads GetEventType and GetIndex to learn what was asked. The listener then calls
 * Upgrade, Purchase, Activate, Deactivate, Expand or Collapse, which only change the display and
 * the stored level.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using PlatformSupport;
using Renlevan.Common.Localization;

namespace Renlevan
{
	public class UIStashItem : UIContainer
	{
		/// <summary>
		/// Level 0 means not owned, and a single-level item is owned at 1; a multi-level item is at
		/// its top when this equals _maxLevel.
		/// </summary>
		private int _currentLevel = 0;
		private int _maxLevel = 0;

		/// <summary>
		/// Exposed as ItemId; Expand compares it with the active item id to decide the activate
		/// button's state.
		/// </summary>
		private string _settingName;
		/// <summary>
		/// Exposed as ItemGroupId; when null, no activate button is shown or changed.
		/// </summary>
		private string _activeSettingName;

		private List<string> _descriptionList;
		/// <summary>
		/// Indexed by the current level to give the price of the next step.
		/// </summary>
		private List<int> _priceList;

		private UIPurchaseButton _upgradeButton = null;
		private UIPurchaseButton _purchaseButton = null;
		private UITextButton _activateButton = null;
		private UIProgressBar _progressBar = null;

		/// <summary>
		/// Set by the tap handler just before the gesture is re-sent, and kept until the next tap.
		/// </summary>
		private UIStashItem.EventType _eventType;

		public enum EventType
		{
			Upgrade,
			Purchase,
			Activate,
			Deactivate,
			ToggleFold
		}

		private SpriteFont _font = null;

		public string Title;
		public string GraphicName;

		/// <summary>
		/// Position in the list, handed back by GetIndex so the listener can tell which row fired.
		/// </summary>
		private int _index = 0;

		public string ItemId
		{
			get { return _settingName; }
		}

		public string ItemGroupId
		{
			get { return _activeSettingName; }
		}

		public UIStashItem( ContentManager contentManager, string title, string graphicName, string generalDescription, 
			List<string> upgradeDescription, List<int> upgradePrice, SpriteFont font, int currentLevel, int maxLevel, 
			string settingName, string activeSettingName, int listIndex ): 
				base( contentManager )
		{
			_font = font;
			_descriptionList = upgradeDescription;
			_priceList = upgradePrice;
			_settingName = settingName;
			_activeSettingName = activeSettingName;
			_currentLevel = currentLevel;
			_maxLevel = maxLevel;

			_index = listIndex;

			// Collapsed size; Expand and Collapse switch the height between 240 and 96.
			SetSize( new Vector2( 384f, 96f ) );

			//Sets the default margins and padding for all children of this container			
			SetDefaultSpacing( new Vector2( 14f, 16f ), new Vector2( 7f, 8f ) );
			DrawBevelEdge = true;

			GraphicName = graphicName;
			UIAnimation targetIcon = new UIAnimation( contentManager );
			targetIcon.SetAnimName( "ui", graphicName, Color.White );

			targetIcon.SetHAlign( -20f, HAlignRule.LeftInContainer, this );
			targetIcon.SetVAlign( -16f, VAlignRule.TopInContainer, this );

			targetIcon.Scale = new Vector2( 1.5f );

			// The icon, title and description all use Title_Tapped, so tapping any of them reports
			// ToggleFold.
			targetIcon.IsTappable = true;
			targetIcon.SetClientEvent( new EventHandler<UIEvent>( this.Title_Tapped ) );

			targetIcon.AddTo( this );

			Title = title;
			// Computed once from the icon and shared by title and description so both fit the same
			// column; the title shrinks to fit while the description wraps onto more lines.
			float availableWidth = GetAvailableWidth( targetIcon, null ) + 2;
			UIText titleText = new UIText( _contentManager, title, font, Color.White );
			titleText.SetAvailableWidth( availableWidth );
			titleText.SetTextLayout( UIText.UITextLayout.DownScaleToFitX );
			titleText.SetHAlign( -12f, HAlignRule.RightOfSibling, targetIcon );
			titleText.SetVAlign( -8f, VAlignRule.TopInContainer, this );
			titleText.Scale = new Vector2( 1.5f );

			titleText.IsTappable = true;
			titleText.SetClientEvent( new EventHandler<UIEvent>( this.Title_Tapped ) );
			titleText.AddTo( this );

			UIText descText = new UIText( _contentManager, generalDescription, font, new Color( 180, 180, 180 ) );
			descText.SetAvailableWidth( availableWidth );
			descText.SetTextLayout( UIText.UITextLayout.SplitLines );
			descText.SetHAlign( HAlignRule.LeftInSibling, titleText );
			descText.SetVAlign( -10f, VAlignRule.BelowSibling, titleText );
			descText.Scale = new Vector2( 1f );

			descText.IsTappable = true;
			descText.SetClientEvent( new EventHandler<UIEvent>( this.Title_Tapped ) );
			descText.AddTo( this );
			
			if( _maxLevel > 1 )
			{
				//Add buttons to buy upgrades
				_upgradeButton = new UIPurchaseButton( contentManager, Localization.String_Upgrade, GetPurchasePrice().ToString() + Localization.String_FruitSymbol, font, 172f, Color.LightGreen, Color.White, Color.LightGreen, true );
				_upgradeButton.SetHAlign( HAlignRule.LeftInContainer, this );
				// Offset 128 lies below the collapsed height of 96 but inside the expanded 240.
				_upgradeButton.SetVAlign( 128f, VAlignRule.TopInContainer, this );
				_upgradeButton.SetClientEvent( new EventHandler<UIEvent>( this.UpgradeButton_Tapped ) );
				base.AddChild( _upgradeButton );

				// An item already at its top level shows as purchased, with no price, and cannot
				// be tapped.
				if( _currentLevel == _maxLevel )
				{
					//Show as purchased
					_upgradeButton.SetLabel( Localization.String_Purchased, Color.White );
					_upgradeButton.SetPrice( null, Color.White );
					_upgradeButton.Enable( false );
				}

				float availableButtonWidth = GetAvailableWidth( _upgradeButton, null );
				// The bar fills the width left beside the button and starts at the current level
				// out of _maxLevel.
				_progressBar = new UIProgressBar( _contentManager, _maxLevel, _currentLevel, new Vector2( availableButtonWidth, 80f ),( Color.Teal * 0.3f ), Color.Teal );
				_progressBar.SetHAlign( HAlignRule.RightOfSibling, _upgradeButton );
				_progressBar.SetVAlign( VAlignRule.CenterOfSibling, _upgradeButton );
				base.AddChild( _progressBar );
			}
			else
			{
				//Add buttons to purchase item and activate
				_purchaseButton = new UIPurchaseButton( contentManager, null, null, font, 172f, Color.LightGreen, Color.White, Color.LightGreen, true );
				_purchaseButton.SetHAlign( HAlignRule.LeftInContainer, this );
				_purchaseButton.SetVAlign( 128f, VAlignRule.TopInContainer, this );
				_purchaseButton.SetClientEvent( new EventHandler<UIEvent>( this.PurchaseButton_Tapped ) );
				base.AddChild( _purchaseButton );

				// Level 1 means owned, so nothing is left to buy; at level 0 the price shown is
				// the one at index 0.
				if( _currentLevel == 1 )
				{
					_purchaseButton.SetLabel( Localization.String_NoUpgrades, Color.White );
					_purchaseButton.Enable( false );
				}
				else
				{
					_purchaseButton.SetLabel( Localization.String_Purchase, Color.White );
					_purchaseButton.SetPrice( GetPurchasePrice().ToString() + Localization.String_FruitSymbol, Color.LightGreen );
					_purchaseButton.Enable( true );
				}
				
				// Only grouped items get an activate button, and it stays disabled until the item
				// is owned.
				if( _activeSettingName != null )
				{
					_activateButton = new UITextButton( _contentManager, Localization.String_Activate, _font, 172f, 80f, Color.Turquoise ,true );
					_activateButton.SetHAlign( HAlignRule.RightOfSibling, _purchaseButton );
					_activateButton.SetVAlign( VAlignRule.CenterOfSibling, _purchaseButton );
					_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.ActivateButton_Tapped ) );
					base.AddChild( _activateButton );

					if( _currentLevel == 0 )
					{
						_activateButton.Enable( false );
					}
				}
			}
		}

		/// <summary>
		/// Returns the price for the current level, or 0 once the level reaches the end of the
		/// list. With prices 100, 200, 300 this is 300 at level 2 and 0 at level 3.
		/// </summary>
		public int GetPurchasePrice()
		{
			int price = 0;
			if( _currentLevel < _priceList.Count )
			{
				price = _priceList[ _currentLevel ];
			}
			return price;
		}

		public UIStashItem.EventType GetEventType()
		{
			return _eventType;
		}

		public int GetIndex()
		{
			return _index;
		}
		
		/*
		 * These capture and processes all messages sent from the buttons, and turns them into application events for this interface
		 * they permit easier reading of exactly what the button was doing.
		 * For example, if adding a second button, you'd create a new xButton_Tapped method, which set the _eventType to something else and was added to that button
		 */ 
		
		protected void Title_Tapped( Object sender, UIEvent e )
		{
			// Sender and event arguments are dropped, so only _eventType tells the listener which
			// child was tapped.
			_eventType = UIStashItem.EventType.ToggleFold;
			base.SendGestureEvent( GestureType.Tap, 0f );
		}

		protected void UpgradeButton_Tapped( Object sender, UIEvent e )
		{
			_eventType = UIStashItem.EventType.Upgrade;
			base.SendGestureEvent( GestureType.Tap, 0f );
		}

		protected void PurchaseButton_Tapped( Object sender, UIEvent e )
		{
			_eventType = UIStashItem.EventType.Purchase;
			base.SendGestureEvent( GestureType.Tap, 0f );
		}

		protected void ActivateButton_Tapped( Object sender, UIEvent e )
		{
			_eventType = UIStashItem.EventType.Activate;
			base.SendGestureEvent( GestureType.Tap, 0f );
		}

		protected void DeactivateButton_Tapped( Object sender, UIEvent e )
		{
			_eventType = UIStashItem.EventType.Deactivate;
			base.SendGestureEvent( GestureType.Tap, 0f );
		}

		/// <summary>
		/// Needs a multi-level item, since the button and bar exist only then. The bar steps once
		/// per call whatever level is passed. Below the top level, the next price is read straight
		/// from _priceList[currentLevel], which must exist.
		/// </summary>
		public void Upgrade( int currentLevel )
		{
			_progressBar.IncreaseProgress();
			_currentLevel = currentLevel;

			if( currentLevel == _maxLevel )
			{
				//Show as purchased
				_upgradeButton.SetLabel( Localization.String_Purchased, Color.White );
				//Clear the price and replace with nothing
				_upgradeButton.SetPrice( null, Color.White );
				//Disable the button
				_upgradeButton.Enable( false );
			}
			else
			{
				_upgradeButton.SetPrice( _priceList[ currentLevel ].ToString() + Localization.String_FruitSymbol, Color.LightGreen );
			}
		}

		/// <summary>
		/// Marks a single-level item owned and locks its purchase button. A grouped item then
		/// offers Deactivate, creating that button here if none exists yet.
		/// </summary>
		public void Purchase()
		{
			_currentLevel = 1;
			_purchaseButton.SetLabel( Localization.String_NoUpgrades, Color.White );
			_purchaseButton.SetPrice( null, Color.White );
			_purchaseButton.Enable( false );
			if( _activeSettingName != null )
			{
				if( _activateButton == null )
				{
					_activateButton = new UITextButton( _contentManager, Localization.String_Deactivate, _font, 180f, 80f, Color.Turquoise, true );
					_activateButton.SetHAlign( HAlignRule.RightOfSibling, _purchaseButton );
					_activateButton.SetVAlign( VAlignRule.CenterOfSibling, _purchaseButton );
					_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.DeactivateButton_Tapped ) );
					base.AddChild( _activateButton );
				}
				else
				{
					_activateButton.Enable( true );
					_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.DeactivateButton_Tapped ) );
					_activateButton.SetLabel( Localization.String_Deactivate );
				}
			}
		}

		/// <summary>
		/// Requires an existing activate button; only its label and handler change, so the next tap
		/// reports Deactivate.
		/// </summary>
		public void Activate()
		{
			_activateButton.SetLabel( Localization.String_Deactivate );
			_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.DeactivateButton_Tapped ) );
		}

		/// <summary>
		/// Mirror of Activate: the next tap on the button reports Activate again.
		/// </summary>
		public void Deactivate()
		{
			_activateButton.SetLabel( Localization.String_Activate );
			_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.ActivateButton_Tapped ) );
		}

		/// <summary>
		/// Grows the row and syncs the activate button with the group: it offers Deactivate if this
		/// item is the active one, and Activate otherwise.
		/// </summary>
		public void Expand( string activeItemId )
		{
			SetSize( new Vector2( 384f, 240f ) );
			if( _activateButton != null && _activeSettingName != null )
			{
				if( _settingName == activeItemId )
				{
					_activateButton.SetLabel( Localization.String_Deactivate );
					_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.DeactivateButton_Tapped ) );
				}
				else
				{
					_activateButton.SetLabel( Localization.String_Activate );
					_activateButton.SetClientEvent( new EventHandler<UIEvent>( this.ActivateButton_Tapped ) );
				}
			}
		}

		/// <summary>
		/// Restores the collapsed height and leaves every button state as it is.
		/// </summary>
		public void Collapse()
		{
			SetSize( new Vector2( 384f, 96f ) );
		}
	}
}
