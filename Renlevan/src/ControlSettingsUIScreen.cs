/*
 * Builds and runs the control-settings screen, where the player picks an input scheme and tunes
 * the option that goes with it. Activate reads four stored integers, lays out a top panel with a
 * scrolling strip of scheme buttons and a bottom panel describing the chosen scheme, then calls
 * HighlightCurrentControl to bring the UI in line with the stored scheme. Depending on the scheme,
 * the second row of the top panel is either three guide-visibility buttons or a minus/plus pair
 * around a progress bar; each Add method tears down the other row, so at most one exists. Tap
 * handlers update the fields, persist them through PlatformSupport.Settings, refresh the highlight
 * and notify the client through SendClientEvent.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using GameStateManagement;
using PurchaseManagement;

using Renlevan.Common.Localization;

namespace Renlevan
{
    /// <summary>
    /// A PhoneUIScreen whose client callback, passed to the base constructor, receives the
    /// MenuEvent notifications sent whenever a setting here changes.
    /// </summary>
    public class ControlSettingsUIScreen : PhoneUIScreen
    {
        int _elapsedTime = 3000;
        int _infoImageTimeout = 3000;

        /// <summary>
        /// Selected scheme id, taken from a scheme button's IntData and cast to
        /// SnakeController.Scheme by the highlight and plus/minus switches.
        /// </summary>
        int _currentControlId;
        /// <summary>
        /// Selected guide visibility, taken from a guide button's IntData (0, 1 or 2) and cast to
        /// SnakeController.Visibility.
        /// </summary>
        int _currentVisibilityId;

        /// <summary>
        /// Both tunable values are kept within 1 to 5 by the plus and minus handlers; the stored
        /// default for each is 3.
        /// </summary>
        int _dPadButtonScale;
        int _swipeSensitivity;

        /// <summary>
        /// The settings panel sits at the top and the info panel at the bottom of the same scaler
        /// container; the scheme strip lives inside the settings panel.
        /// </summary>
        UIContainer _settingContainer;
        UIContainer _infoContainer;
        UIContainer _schemeContainer;

        UIGraphicLabelButton _tapControl;
        UIGraphicLabelButton _armantoControl;
        UIGraphicLabelButton _turnControl;
        UIGraphicLabelButton _dpadControl;
        UIGraphicLabelButton _dpadSmallControl;
        UIGraphicLabelButton _swipeControl;
        UIGraphicLabelButton _2ButtonControl;

        /// <summary>
        /// Shared heading for the second settings row; its text switches between the visibility
        /// label and the plus/minus title, and both rows anchor below it.
        /// </summary>
        UIText _setting2Title;

        UIGraphicLabelButton _guideFading;
        UIGraphicLabelButton _guideOn;
        UIGraphicLabelButton _guideOff;

        /// <summary>
        /// These three exist only while the plus/minus row is shown; they are null otherwise, and
        /// _minusButton or _progressBar being null is what the add and remove methods test.
        /// </summary>
        UIGraphicButton _minusButton;
        UIProgressBar _progressBar;
        UIGraphicButton _plusButton;

        UIText _infoTitle;
        UIControlInfoGraphic _controlInfoGraphic;
        UIText _infoText;

        int _infoImageToggle = 0;

        /// <summary>
        /// Layout is deferred to Activate, which builds the widgets on first activation.
        /// </summary>
        public ControlSettingsUIScreen(EventHandler<MenuEvent> clientEvent) : base(clientEvent)
        {
        }

        public override void Activate(bool instancePreserved)
        {
            base.Activate(instancePreserved);

            // A preserved instance keeps the widgets already built, so layout, settings reads and
            // highlighting happen only on a fresh activation.
            if (!instancePreserved)
            {
                // The UI sprite sheet and its name-to-rectangle map are handed to the info graphic
                // so it can draw the scheme illustrations.
                Texture2D texture = _contentManager.Load<Texture2D>("Graphics/spritesheet_ui");
                Dictionary<string, Rectangle> spriteMap = _contentManager.Load<Dictionary<string, Rectangle>>("Graphics/spritemap_ui");

                // Stored defaults: scheme 0, visibility 1, button scale 3, swipe sensitivity 3,
                // used when a key has not been written yet.
                _currentControlId = PlatformSupport.Settings.ReadSetting<int>("controlscheme", 0);
                _currentVisibilityId = PlatformSupport.Settings.ReadSetting<int>("controlvisibility", 1);

                _dPadButtonScale = PlatformSupport.Settings.ReadSetting<int>("dpadbuttonscale", 3);
                _swipeSensitivity = PlatformSupport.Settings.ReadSetting<int>("swipesensitivity", 3);

                UIContainer scalerContainer = new UIContainer(_contentManager);
                scalerContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                scalerContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                // Fixed 464 by 904 layout; the two 432-wide panels inside leave 16 on each side,
                // matching the default spacing set on the next line.
                scalerContainer.SetLayout(new Vector2(464f, 904f), FlowRule.NoFlow);
                scalerContainer.SetDefaultSpacing(new Vector2(16f), new Vector2(16f));
                scalerContainer.DrawRaster = true;
                _UIRoot.AddChild(scalerContainer);

                SetTitle(Localization.String_Controls, Color.Teal, scalerContainer);

                _settingContainer = new UIContainer(_contentManager);
                _settingContainer.SetLayout(new Vector2(432f, 432f), FlowRule.NoFlow);
                _settingContainer.SetDefaultSpacing(new Vector2(16f), new Vector2(8f));
                _settingContainer.SetHAlign(HAlignRule.CenterInContainer, scalerContainer);
                _settingContainer.SetVAlign(VAlignRule.TopInContainer, scalerContainer);
                _settingContainer.AddTo(scalerContainer);

                // Both panels are registered in the base class's _rotationList, next to each
                // other.
                _rotationList.Add(_settingContainer);

                UIText settingText = new UIText(_contentManager, Localization.String_ControlScheme, ScreenManager.Font, Color.LightGray);
                settingText.SetHAlign(HAlignRule.CenterInContainer, _settingContainer);
                settingText.SetVAlign(8f, VAlignRule.TopInContainer, _settingContainer);
                settingText.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                settingText.Scale = new Vector2(1.5f);
                settingText.AddTo(_settingContainer);

                // Horizontal list strip of scheme buttons on a black recessed background;
                // horizontal scrolling lets buttons beyond its 400 width be reached.
                _schemeContainer = new UIContainer(_contentManager);
                _schemeContainer.SetLayout(new Vector2(400f, 144f), FlowRule.HorizontalListFlow);
                _schemeContainer.SetDefaultSpacing(new Vector2(8f), new Vector2(8f));
                _schemeContainer.SetHAlign(HAlignRule.CenterInContainer, _settingContainer);
                _schemeContainer.SetVAlign(VAlignRule.BelowSibling, settingText);
                _schemeContainer.BackgroundColor = Color.Black;
                _schemeContainer.DrawRecessEdge = true;
                _schemeContainer.HorizontalScrollAllowed = true;
                _schemeContainer.AddTo(_settingContainer);

                // Each scheme button stores its scheme id in IntData and shares
                // ControlSchemeButton_Tapped, which reads that id back from the sender; the ids
                // are not in button order, so the strip's order and the ids are independent.
                _dpadSmallControl = new UIGraphicLabelButton(_contentManager, Localization.String_SmallDPad, ScreenManager.Font, "control_dpad_ui", 1.5f);
                _dpadSmallControl.SetClientEvent(ControlSchemeButton_Tapped);
                _dpadSmallControl.IntData = 5;
                _dpadSmallControl.AddTo(_schemeContainer);

                _tapControl = new UIGraphicLabelButton(_contentManager, Localization.String_Tap, ScreenManager.Font, "control_tap_ui", 1.5f);
                _tapControl.SetClientEvent(ControlSchemeButton_Tapped);
                _tapControl.IntData = 0;
                _tapControl.AddTo(_schemeContainer);

                _swipeControl = new UIGraphicLabelButton(_contentManager, Localization.String_Swipe, ScreenManager.Font, "control_swipe_ui", 1.5f);
                _swipeControl.SetClientEvent(ControlSchemeButton_Tapped);
                _swipeControl.IntData = 1;
                _swipeControl.AddTo(_schemeContainer);

                _2ButtonControl = new UIGraphicLabelButton(_contentManager, Localization.String_2Button, ScreenManager.Font, "control_2button_ui", 1.5f);
                _2ButtonControl.SetClientEvent(ControlSchemeButton_Tapped);
                _2ButtonControl.IntData = 7;
                _2ButtonControl.AddTo(_schemeContainer);

                _turnControl = new UIGraphicLabelButton(_contentManager, Localization.String_Turn, ScreenManager.Font, "control_tap_ui", 1.5f);
                _turnControl.SetClientEvent(ControlSchemeButton_Tapped);
                _turnControl.IntData = 4;
                _turnControl.AddTo(_schemeContainer);

                _dpadControl = new UIGraphicLabelButton(_contentManager, Localization.String_BigDPad, ScreenManager.Font, "control_tap_ui", 1.5f);
                _dpadControl.SetClientEvent(ControlSchemeButton_Tapped);
                _dpadControl.IntData = 2;
                _dpadControl.AddTo(_schemeContainer);

                _armantoControl = new UIGraphicLabelButton(_contentManager, Localization.String_ControlArmanto, ScreenManager.Font, "control_tap_ui", 1.5f);
                _armantoControl.SetClientEvent(ControlSchemeButton_Tapped);
                _armantoControl.IntData = 8;
                _armantoControl.AddTo(_schemeContainer);

                // Created once here; AddGuideVisibilitySettings and AddPlusMinusValueSettings
                // later change its text and recalculate its position below the scheme strip.
                _setting2Title = new UIText(_contentManager, Localization.String_DividerVisibility, ScreenManager.Font, Color.LightGray);
                _setting2Title.SetHAlign(HAlignRule.CenterInContainer, _settingContainer);
                _setting2Title.SetVAlign(16f, VAlignRule.BelowSibling, _schemeContainer);
                _setting2Title.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _setting2Title.Scale = new Vector2(1.5f);
                _setting2Title.AddTo(_settingContainer);

                // Vertical list with vertical scrolling, so a long description below the graphic
                // can be scrolled within the fixed 432 height.
                _infoContainer = new UIContainer(_contentManager);
                _infoContainer.SetLayout(new Vector2(432f, 432f), FlowRule.VerticalListFlow);
                _infoContainer.SetDefaultSpacing(new Vector2(16f), new Vector2(8f));
                _infoContainer.SetHAlign(HAlignRule.CenterInContainer, scalerContainer);
                _infoContainer.SetVAlign(VAlignRule.BottomInContainer, scalerContainer);
                _infoContainer.BackgroundColor = Color.Black;
                _infoContainer.DrawRecessEdge = true;
                _infoContainer.VerticalScrollAllowed = true;
                _infoContainer.AddTo(scalerContainer);

                _rotationList.Add(_infoContainer);

                _infoTitle = new UIText(_contentManager);
                _infoTitle.SetHAlign(HAlignRule.CenterInContainer, _infoContainer);
                _infoTitle.SetVAlign(VAlignRule.TopInContainer, _infoContainer);
                _infoTitle.SetFont(ScreenManager.Font);
                _infoTitle.SetText(Localization.String_DividerVisibility, Color.Teal);
                _infoTitle.Scale = new Vector2(1.5f);
                _infoTitle.SetTextLayout(UIText.UITextLayout.DownScaleToFitX);
                _infoTitle.AddTo(_infoContainer);

                _controlInfoGraphic = new UIControlInfoGraphic(_contentManager, texture, spriteMap);
                _controlInfoGraphic.SetHAlign(HAlignRule.CenterInContainer, _infoContainer);
                _controlInfoGraphic.SetVAlign(VAlignRule.TopInContainer, _infoContainer);
                _controlInfoGraphic.AddTo(_infoContainer);

                // Initial illustration and the "*" text are replaced by UpdateDescription once
                // HighlightCurrentControl matches the stored scheme.
                _controlInfoGraphic.SetControlSchemeGraphics(SnakeController.Scheme.TapSnakeHead);

                _infoText = new UIText(_contentManager);
                _infoText.SetHAlign(HAlignRule.CenterInContainer, _infoContainer);
                _infoText.SetVAlign(VAlignRule.BelowSibling, _controlInfoGraphic);
                _infoText.SetFont(ScreenManager.Font);
                _infoText.SetText("*", Color.Teal);
                _infoText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _infoText.AddTo(_infoContainer);

                // Order matters: _guideOn is still null here, so this first call does nothing; the
                // visibility highlight actually happens inside AddGuideVisibilitySettings when
                // HighlightCurrentControl builds the guide row.
                HighlightCurrentVisibility();
                HighlightCurrentControl();
            }
        }

        /// <summary>
        /// Builds the three guide-visibility buttons below the shared heading, removing the
        /// plus/minus row first. The null guard on _guideOn makes repeated calls, such as switching
        /// between two schemes that both use guides, do nothing, so buttons are not duplicated and
        /// the visibility event fires only when the row is created.
        /// </summary>
        private void AddGuideVisibilitySettings()
        {
            if (_guideOn == null)
            {
                RemovePlusMinusValueSettings();

                SendClientEvent(MenuEvent.MenuItem.ControlVisibilityChanged);

                // Heading text changes before the buttons are placed, and its position is
                // recalculated below the scheme strip so the buttons anchored BelowSibling land
                // under the new text.
                _setting2Title.SetText(Localization.String_DividerVisibility, Color.LightGray);
                _setting2Title.CalculateDrawPosition(_settingContainer, _schemeContainer);

                // On, Fading and Off share one row, aligned left, centre and right; their IntData
                // 0, 1 and 2 become _currentVisibilityId when tapped.
                _guideOn = new UIGraphicLabelButton(_contentManager, Localization.String_On, ScreenManager.Font, "guide_on_ui", 1.5f);
                _guideOn.SetHAlign(HAlignRule.LeftInContainer, _settingContainer);
                _guideOn.SetVAlign(VAlignRule.BelowSibling, _setting2Title);
                _guideOn.SetClientEvent(VisibilityButton_Tapped);
                _guideOn.IntData = 0;
                _guideOn.AddTo(_settingContainer);

                _guideFading = new UIGraphicLabelButton(_contentManager, Localization.String_Fading, ScreenManager.Font, "guide_fading_ui", 1.5f);
                _guideFading.SetHAlign(HAlignRule.CenterInContainer, _settingContainer);
                _guideFading.SetVAlign(VAlignRule.BelowSibling, _setting2Title);
                _guideFading.SetClientEvent(VisibilityButton_Tapped);
                _guideFading.IntData = 1;
                _guideFading.AddTo(_settingContainer);

                _guideOff = new UIGraphicLabelButton(_contentManager, Localization.String_Off, ScreenManager.Font, "guide_off_ui", 1.5f);
                _guideOff.SetHAlign(HAlignRule.RightInContainer, _settingContainer);
                _guideOff.SetVAlign(VAlignRule.BelowSibling, _setting2Title);
                _guideOff.SetClientEvent(VisibilityButton_Tapped);
                _guideOff.IntData = 2;
                _guideOff.AddTo(_settingContainer);

                // Applies the stored visibility to the new buttons, which are otherwise left as
                // created.
                HighlightCurrentVisibility();
            }
        }

        /// <summary>
        /// Detaches the guide buttons and nulls the fields, which is what lets
        /// AddGuideVisibilitySettings rebuild them later and lets HighlightCurrentVisibility skip
        /// while they are gone.
        /// </summary>
        private void RemoveGuideVisibilitySettings()
        {
            if (_guideOn != null)
            {
                _settingContainer.RemoveChild(_guideOn);
                _settingContainer.RemoveChild(_guideFading);
                _settingContainer.RemoveChild(_guideOff);

                _guideOn = null;
                _guideFading = null;
                _guideOff = null;
            }
        }

        /// <summary>
        /// Shows the minus/plus row under the heading with `title`, setting the bar to `progress`.
        /// The heading is always updated, but the controls are built only when absent; switching
        /// between two schemes that both use this row reuses the bar and only moves its value, e.g.
        /// from swipe sensitivity 2 to button scale 4.
        /// </summary>
        private void AddPlusMinusValueSettings(string title, int progress)
        {
            _setting2Title.SetText(title, Color.LightGray);
            _setting2Title.CalculateDrawPosition(_settingContainer, _schemeContainer);

            if (_progressBar == null)
            {
                RemoveGuideVisibilitySettings();

                // Minus and plus are added before the bar because the bar's width is the space
                // GetAvailableWidth reports between them.
                _minusButton = new UIGraphicButton(_contentManager, "minus_ui", 1.5f, new Vector2(72f, 128f));
                _minusButton.SetHAlign(HAlignRule.LeftInContainer, _settingContainer);
                _minusButton.SetVAlign(VAlignRule.BelowSibling, _setting2Title);
                _minusButton.SetClientEvent(MinusButton_Tapped);
                _minusButton.AddTo(_settingContainer);

                _plusButton = new UIGraphicButton(_contentManager, "plus_ui", 1.5f, new Vector2(72f, 128f));
                _plusButton.SetHAlign(HAlignRule.RightInContainer, _settingContainer);
                _plusButton.SetVAlign(VAlignRule.BelowSibling, _setting2Title);
                _plusButton.SetClientEvent(PlusButton_Tapped);
                _plusButton.AddTo(_settingContainer);

                // Second argument 5 equals the upper clamp used in PlusButton_Tapped; the dim and
                // full teal colors are passed in for the bar's two parts.
                _progressBar = new UIProgressBar(_contentManager, 5, progress, new Vector2(_settingContainer.GetAvailableWidth(_minusButton, _plusButton), 128f), Color.Teal * 0.3f, Color.Teal);
                _progressBar.SetHAlign(HAlignRule.CenterInContainer, _settingContainer);
                _progressBar.SetVAlign(VAlignRule.BelowSibling, _setting2Title);
                _progressBar.AddTo(_settingContainer);
            }
            else
            {
                _progressBar.SetProgress(progress);
            }
        }

        /// <summary>
        /// Detaches the minus, plus and bar widgets and nulls them so AddPlusMinusValueSettings
        /// builds fresh ones next time; the guard lets it be called when the row is already gone.
        /// </summary>
        private void RemovePlusMinusValueSettings()
        {
            if (_minusButton != null)
            {
                _settingContainer.RemoveChild(_minusButton);
                _settingContainer.RemoveChild(_plusButton);
                _settingContainer.RemoveChild(_progressBar);

                _minusButton = null;
                _plusButton = null;
                _progressBar = null;
            }
        }

        /// <summary>
        /// Brings the whole screen in line with _currentControlId: highlights the matching scheme
        /// button and dims the others, shows the second row that scheme uses, refreshes the info
        /// panel and scrolls the strip to the button. An id matching no case changes nothing,
        /// leaving the previous highlight and row in place.
        /// </summary>
        private void HighlightCurrentControl()
        {
            switch ((SnakeController.Scheme)_currentControlId)
            {
                case SnakeController.Scheme.TapSmallDPad:
                    UnselectButton(_tapControl);
                    SelectButton(_dpadSmallControl);
                    UnselectButton(_turnControl);
                    UnselectButton(_dpadControl);
                    UnselectButton(_2ButtonControl);
                    UnselectButton(_swipeControl);
                    UnselectButton(_armantoControl);

                    // Small d-pad and two-button schemes both edit _dPadButtonScale, so both show
                    // the same Button Size row.
                    AddPlusMinusValueSettings(Localization.String_ButtonSize, _dPadButtonScale);
                    UpdateDescription(Localization.String_SmallDPad, _currentControlId, Localization.String_SmallDPadDescription);

                    // While the strip is still at scroll offset 0, it is moved to 64 before the
                    // selected button is scrolled into view; once scrolled anywhere else this step
                    // is skipped.
                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_dpadSmallControl);
                    break;
                case SnakeController.Scheme.TapSnakeHead:
                    _elapsedTime = _infoImageTimeout;
                    _infoImageToggle = 0;

                    SelectButton(_tapControl);
                    UnselectButton(_dpadSmallControl);
                    UnselectButton(_turnControl);
                    UnselectButton(_dpadControl);
                    UnselectButton(_2ButtonControl);
                    UnselectButton(_swipeControl);
                    UnselectButton(_armantoControl);

                    // Tap, turn, big d-pad and the last scheme show the guide-visibility row
                    // instead of the plus/minus row.
                    AddGuideVisibilitySettings();
                    UpdateDescription(Localization.String_Tap, _currentControlId, Localization.String_TapDescription);

                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_tapControl);
                    break;
                case SnakeController.Scheme.Swipe:

                    UnselectButton(_tapControl);
                    UnselectButton(_dpadSmallControl);
                    UnselectButton(_turnControl);
                    UnselectButton(_dpadControl);
                    UnselectButton(_2ButtonControl);
                    SelectButton(_swipeControl);
                    UnselectButton(_armantoControl);

                    // Swipe uses the same row with a different title and reads _swipeSensitivity
                    // instead of the button scale.
                    AddPlusMinusValueSettings(Localization.String_SwipeLength, _swipeSensitivity);
                    UpdateDescription(Localization.String_Swipe, _currentControlId, Localization.String_SwipeDescription);

                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_swipeControl);
                    break;
                case SnakeController.Scheme.TapTurn:

                    _elapsedTime = _infoImageTimeout;
                    _infoImageToggle = 0;

                    UnselectButton(_tapControl);
                    UnselectButton(_dpadSmallControl);
                    SelectButton(_turnControl);
                    UnselectButton(_dpadControl);
                    UnselectButton(_2ButtonControl);
                    UnselectButton(_swipeControl);
                    UnselectButton(_armantoControl);

                    AddGuideVisibilitySettings();
                    UpdateDescription(Localization.String_Turn, _currentControlId, Localization.String_TurnDescription);

                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_turnControl);
                    break;
                case SnakeController.Scheme.TapCorners:

                    UnselectButton(_tapControl);
                    UnselectButton(_dpadSmallControl);
                    UnselectButton(_turnControl);
                    SelectButton(_dpadControl);
                    UnselectButton(_swipeControl);
                    UnselectButton(_2ButtonControl);
                    UnselectButton(_armantoControl);

                    AddGuideVisibilitySettings();
                    UpdateDescription(Localization.String_BigDPad, _currentControlId, Localization.String_BigDPadDescription);

                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_dpadControl);
                    break;
                case SnakeController.Scheme.Tap2Button:
                    UnselectButton(_tapControl);
                    UnselectButton(_dpadSmallControl);
                    UnselectButton(_turnControl);
                    UnselectButton(_dpadControl);
                    UnselectButton(_swipeControl);
                    SelectButton(_2ButtonControl);
                    UnselectButton(_armantoControl);

                    AddPlusMinusValueSettings(Localization.String_ButtonSize, _dPadButtonScale);
                    UpdateDescription(Localization.String_2Button, _currentControlId, Localization.String_2ButtonDescription);

                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_2ButtonControl);
                    break;
                case SnakeController.Scheme.TapCenter:

                    _elapsedTime = _infoImageTimeout;
                    _infoImageToggle = 0;

                    UnselectButton(_tapControl);
                    UnselectButton(_dpadSmallControl);
                    UnselectButton(_turnControl);
                    UnselectButton(_dpadControl);
                    UnselectButton(_2ButtonControl);
                    UnselectButton(_swipeControl);
                    SelectButton(_armantoControl);

                    AddGuideVisibilitySettings();
                    UpdateDescription(Localization.String_ControlArmanto, _currentControlId, Localization.String_ControlArmantoDescription);
                    
                    if (_schemeContainer.ScrollOffset.X == 0f)
                    {
                        _schemeContainer.ScrollToX(64f);
                    }

                    _schemeContainer.ScrollChildToVisible(_armantoControl);
                    break;
            }
        }

        /// <summary>
        /// Highlights the guide button matching _currentVisibilityId and dims the other two; does
        /// nothing while the guide row is not shown, or when the id matches no case.
        /// </summary>
        private void HighlightCurrentVisibility()
        {
            if (_guideOn != null)
            {
                switch ((SnakeController.Visibility)_currentVisibilityId)
                {
                    case SnakeController.Visibility.On:
                        SelectButton(_guideOn);
                        UnselectButton(_guideFading);
                        UnselectButton(_guideOff);
                        break;
                    case SnakeController.Visibility.Fading:
                        UnselectButton(_guideOn);
                        SelectButton(_guideFading);
                        UnselectButton(_guideOff);
                        break;
                    case SnakeController.Visibility.Off:
                        UnselectButton(_guideOn);
                        UnselectButton(_guideFading);
                        SelectButton(_guideOff);
                        break;
                }
            }
        }

        /// <summary>
        /// Marks a button as chosen with a recessed edge and full white label and graphic; a null
        /// button is ignored, so callers may pass widgets that are not currently built.
        /// </summary>
        private void SelectButton(UIGraphicLabelButton button)
        {
            if (button != null)
            {
                button.DrawBevelEdge = false;
                button.DrawRecessEdge = true;

                button.SetLabelColor(Color.White);
                button.SetGraphicColor(Color.White);
            }
        }

        /// <summary>
        /// Opposite of SelectButton: bevelled edge, half-transparent white label and gray graphic;
        /// null is ignored the same way.
        /// </summary>
        private void UnselectButton(UIGraphicLabelButton button)
        {
            if (button != null)
            {
                button.DrawBevelEdge = true;
                button.DrawRecessEdge = false;

                button.SetLabelColor(Color.White * 0.5f);
                button.SetGraphicColor(Color.Gray);
            }
        }

        private void EnableGuides()
        {
            _guideOn.Enable(true);
            _guideFading.Enable(true);
            _guideOff.Enable(true);
        }

        private void DisableGuides()
        {
            _guideOn.Enable(false);
            _guideFading.Enable(false);
            _guideOff.Enable(false);
        }

        /// <summary>
        /// Refreshes the bottom panel for one scheme. Title, illustration and text are changed in
        /// order because the text is positioned below the graphic; the child bounds are reset only
        /// after all three have changed.
        /// </summary>
        protected void UpdateDescription(string infoTitle, int controlId, string infoText)
        {
            _infoTitle.SetText(infoTitle, Color.Teal);
            _infoTitle.CalculateDrawPosition(_infoContainer);

            _controlInfoGraphic.SetControlSchemeGraphics((SnakeController.Scheme)controlId);

            _infoText.SetText(infoText, Color.White);
            _infoText.CalculateDrawPosition(_infoContainer, _controlInfoGraphic);

            _infoContainer.ResetChildrenBounds(null, null);
        }

        /// <summary>
        /// Handles a tap on any scheme button: stores the sender's IntData as the scheme, saves it
        /// with the matching divider value, refreshes the screen and notifies the client of both
        /// changes.
        /// </summary>
        protected void ControlSchemeButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f);

            // Sender is cast without a check, so this handler may only be attached to
            // UIGraphicLabelButton instances.
            UIGraphicLabelButton origin = (UIGraphicLabelButton)sender;
            _currentControlId = origin.IntData;

            // Divider is 0 only for scheme id 0 and 1 for every other id; e.g. tapping the button
            // with IntData 7 saves controlscheme 7 and controldivider 1.
            int dividerId = 1;
            if (_currentControlId == 0)
            {
                dividerId = 0;
            }

            // Both keys are written inside one atomic block so the scheme and divider values are
            // saved together.
            PlatformSupport.Settings.BeginAtomicSetting(true);
            PlatformSupport.Settings.WriteAtomicSetting<int>("controlscheme", _currentControlId);
            PlatformSupport.Settings.WriteAtomicSetting<int>("controldivider", dividerId);
            PlatformSupport.Settings.EndAtomicSetting();

            // Highlighting runs before the events are sent, so it may already send
            // ControlVisibilityChanged when it builds the guide row.
            HighlightCurrentControl();

            SendClientEvent(MenuEvent.MenuItem.ControlSchemeChanged);
            SendClientEvent(MenuEvent.MenuItem.ControlDividerChanged);
        }

        /// <summary>
        /// Handles a tap on a guide button: stores the sender's IntData as visibility, saves it as
        /// a single setting, updates the highlight and notifies the client.
        /// </summary>
        protected void VisibilityButton_Tapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1f);

            UIGraphicLabelButton origin = (UIGraphicLabelButton)sender;
            _currentVisibilityId = origin.IntData;

            PlatformSupport.Settings.WriteSetting<int>("controlvisibility", _currentVisibilityId);

            HighlightCurrentVisibility();

            SendClientEvent(MenuEvent.MenuItem.ControlVisibilityChanged);
        }

        /// <summary>
        /// Lowers the value tied to the current scheme by one, never below 1. The setting is
        /// written, the bar set and the event sent even when the value is already 1 and nothing
        /// changed; schemes without a plus/minus row fall through the switch untouched.
        /// </summary>
        protected void MinusButton_Tapped(object sender, UIEvent e)
        {
            switch ((SnakeController.Scheme)_currentControlId)
            {
                case SnakeController.Scheme.TapSmallDPad:
                case SnakeController.Scheme.Tap2Button:

                    if (_dPadButtonScale > 1)
                    {
                        _dPadButtonScale -= 1;
                    }

                    PlatformSupport.Settings.WriteSetting<int>("dpadbuttonscale", _dPadButtonScale);

                    _progressBar.SetProgress(_dPadButtonScale);

                    SendClientEvent(MenuEvent.MenuItem.DPadButtonScaleChanged);
                    break;
                case SnakeController.Scheme.Swipe:

                    if (_swipeSensitivity > 1)
                    {
                        _swipeSensitivity -= 1;
                    }

                    PlatformSupport.Settings.WriteSetting<int>("swipesensitivity", _swipeSensitivity);

                    _progressBar.SetProgress(_swipeSensitivity);

                    SendClientEvent(MenuEvent.MenuItem.SwipeSensitivityChanged);

                    break;
            }
        }

        /// <summary>
        /// Raises the value tied to the current scheme by one, never above 5, matching the bar's
        /// maximum; at 5 it still rewrites 5, resets the bar and sends the event.
        /// </summary>
        protected void PlusButton_Tapped(object sender, UIEvent e)
        {
            switch ((SnakeController.Scheme)_currentControlId)
            {
                case SnakeController.Scheme.TapSmallDPad:
                case SnakeController.Scheme.Tap2Button:

                    if (_dPadButtonScale < 5)
                    {
                        _dPadButtonScale += 1;
                    }

                    PlatformSupport.Settings.WriteSetting<int>("dpadbuttonscale", _dPadButtonScale);

                    _progressBar.SetProgress(_dPadButtonScale);

                    SendClientEvent(MenuEvent.MenuItem.DPadButtonScaleChanged);
                    break;
                case SnakeController.Scheme.Swipe:

                    if (_swipeSensitivity < 5)
                    {
                        _swipeSensitivity += 1;
                    }

                    PlatformSupport.Settings.WriteSetting<int>("swipesensitivity", _swipeSensitivity);

                    _progressBar.SetProgress(_swipeSensitivity);

                    SendClientEvent(MenuEvent.MenuItem.SwipeSensitivityChanged);
                    break;
            }
        }

        /// <summary>
        /// Runs the base cancel handling first, then exits the screen.
        /// </summary>
        protected override void OnCancel()
        {
            base.OnCancel();
            base.ExitScreen();
        }
    }
}
