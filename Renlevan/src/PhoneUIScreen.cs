/*
 * Base phone menu screen that owns a UI tree, feeds touch input into it and keeps it in step with
 * the device orientation. Activate builds the screen's own content manager, UIRoot, sensor lookup
 * and back button once. Update then drives the tree, turns every component in the rotation list
 * with the sensor, and repositions the back button and fades the four orientation titles.
 * HandleInput turns raw presses and releases into extra gestures and passes all gestures to the
 * UIRoot in display-relative native coordinates. Unload releases the UI's content before the
 * content manager that loaded it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input.Touch;
using PlatformSupport;
using GameStateManagement;

namespace Renlevan
{
    public class PhoneUIScreen : PhoneScreen
    {
        protected IAudioPolicy _audioPolicy;
        /// <summary>
        /// Handle returned by the audio policy for the button sound, passed back to PlaySound in
        /// OnCancel.
        /// </summary>
        protected int _buttonSound;

        protected UIRoot _UIRoot;
        /// <summary>
        /// Receiver of SendClientEvent notifications; may be null, in which case events are
        /// dropped, and Unload clears it.
        /// </summary>
        protected EventHandler<MenuEvent> _clientEvent;
        /// <summary>
        /// Content manager for this screen only, sharing the game's root directory, so everything
        /// this screen's UI loads is released together in Unload.
        /// </summary>
        protected ContentManager _contentManager;
        protected ISensorManager _sensorManager;
        /// <summary>
        /// Components that follow the device's draw rotation; Update overwrites their Rotation and
        /// EffectScale every frame, so subclasses add components here instead of setting those
        /// values themselves.
        /// </summary>
        protected List<UIComponent> _rotationList;
        /// <summary>
        /// One copy of the title per orientation, created by SetTitle; Update fades each by the
        /// sensor's alpha for its orientation.
        /// </summary>
        protected UIText _portraitUpTitle;
        protected UIText _portraitDownTitle;
        protected UIText _landscapeLeftTitle;
        protected UIText _landscapeRightTitle;
        protected UIAnimation _backButton; // operated by PhoneScreen
        /// <summary>
        /// Orientation last applied to the back button; Update repositions the button only when the
        /// sensor reports a different one.
        /// </summary>
        protected DeviceOrientation _orientation;
        protected bool _otherScreenHasFocus;
        protected bool _coveredByOtherScreen;

        /// <summary>
        /// Native-space position of the last non-flick gesture, reused as the position of flicks.
        /// </summary>
        Vector2 _lastKnownPosition = Vector2.Zero;

        /// <summary>
        /// Top-left of the display bounds in native coordinates; subtracted from gesture positions
        /// and passed as the offset when drawing, so the UI tree works relative to the display.
        /// </summary>
        protected Vector2 _topLeftOfDisplay = Vector2.Zero;
        /// <summary>
        /// Multiplier on every title's orientation alpha; 1 leaves the sensor alpha unchanged.
        /// </summary>
        protected float _titleAlpha = 1f;

        public PhoneUIScreen( EventHandler<MenuEvent> clientEvent ) : base( true )
        {
            // Only records the setting; the button needs the UIRoot and content manager, so
            // Activate builds it by calling EnableBackButton with this value.
            _backButtonEnabled = true;

            IsSerializable = false;

            SetClientEvent( clientEvent );

            TransitionOnTime = TimeSpan.FromSeconds( 0.6 );
            TransitionOffTime = TimeSpan.FromSeconds( 0.3 );
            // Gestures the UI tree consumes; HandleInput also adds Hold and DragComplete samples
            // made from raw touches.
            EnabledGestures = GestureType.Tap | GestureType.DragComplete | GestureType.Flick
                | GestureType.Hold | GestureType.HorizontalDrag | GestureType.VerticalDrag; // everything else the game will handle
        }

        public PhoneUIScreen() : this( null ) { }

        public void SetClientEvent( EventHandler<MenuEvent> clientEvent )
        { _clientEvent = clientEvent; }

        public override void Activate( bool instancePreserved )
        {
            base.Activate( instancePreserved );

            // Setup runs once: a preserved instance or a second activation keeps the existing UI
            // tree instead of building a new one.
            if ( ! instancePreserved && _contentManager == null )
            {
                _audioPolicy = (IAudioPolicy) PlatformSupport.GlobalData.RenlevanGame.Services.GetService( typeof(IAudioPolicy) );
                _buttonSound = _audioPolicy.LoadSound( "button", false );

                _contentManager = new ContentManager( ScreenManager.Game.Services, ScreenManager.Game.Content.RootDirectory );

                Rectangle displayBounds = _camera.GetDisplayBoundsAsNative();
                _topLeftOfDisplay = new Vector2( displayBounds.X, displayBounds.Y );

                _UIRoot = new UIRoot( _contentManager );

                _sensorManager = (ISensorManager) ScreenManager.Game.Services.GetService( typeof(ISensorManager) );

                // Seeds the orientation so the back button starts in the matching corner and the
                // first Update sees no change.
                _orientation = _sensorManager.GetOrientation();

                _rotationList = new List<UIComponent>();

                EnableBackButton( _backButtonEnabled );
            }
        }

        /// <summary>
        /// Requires Activate to have created the UIRoot and content manager. Enabling twice builds
        /// only one button; disabling removes it from the tree and drops it, so a later enable
        /// builds a fresh one.
        /// </summary>
        public void EnableBackButton( bool enabled )
        {
            if ( enabled )
            {
                if ( _backButton == null )
                {
                    _backButton = new UIAnimation( _contentManager );
                    _backButton.SetAnimName( "ui", "exitbutton", Color.White );
                    _backButton.SetHAlign( 16f, HAlignRule.LeftInContainer, _UIRoot );
                    _backButton.SetVAlign( 16f, VAlignRule.TopInContainer, _UIRoot );
                    _backButton.IsTappable = true;
                    _backButton.SetClientEvent( BackButtonTapped );
                    _backButton.AddTo( _UIRoot );
                    SetbackButtonOrientation( _orientation );
                }
            }
            else
            {
                if ( _backButton != null ) { _UIRoot.RemoveChild( _backButton ); _backButton = null; }
            }

            _backButtonEnabled = enabled;
        }

        /// <summary>
        /// The client event is cleared first so SendClientEvent does nothing from here on, and UI
        /// content is unloaded before the content manager that loaded it.
        /// </summary>
        public override void Unload()
        {
            _clientEvent = null;
            _UIRoot.UnloadContent();
            _contentManager.Unload();
            base.Unload();
        }

        /// <summary>
        /// Places the back button 16 units in from a corner chosen by _orientation, which callers
        /// set first: top-left for PortraitUp, bottom-right for PortraitDown, bottom-left for
        /// LandscapeLeft, top-right for LandscapeRight. Negative offsets measure in from the right
        /// or bottom edge. The draw position is recalculated at once so the move shows without
        /// waiting for a relayout.
        /// </summary>
        void SetbackButtonOrientation( DeviceOrientation orientation )
        {
            if ( _backButton != null )
            {
                switch ( _orientation ) {
                    case DeviceOrientation.PortraitUp : { _backButton.SetHAlign( 16f, HAlignRule.LeftInContainer, _UIRoot ); _backButton.SetVAlign( 16f, VAlignRule.TopInContainer, _UIRoot ); break; }
                    case DeviceOrientation.PortraitDown : { _backButton.SetHAlign( -16f, HAlignRule.RightInContainer, _UIRoot ); _backButton.SetVAlign( -16f, VAlignRule.BottomInContainer, _UIRoot ); break; }
                    case DeviceOrientation.LandscapeLeft : { _backButton.SetHAlign( 16f, HAlignRule.LeftInContainer, _UIRoot ); _backButton.SetVAlign( -16f, VAlignRule.BottomInContainer, _UIRoot ); break; }
                    case DeviceOrientation.LandscapeRight : { _backButton.SetHAlign( -16f, HAlignRule.RightInContainer, _UIRoot ); _backButton.SetVAlign( 16f, VAlignRule.TopInContainer, _UIRoot ); break; }
                }
                _backButton.CalculateDrawPosition( _UIRoot, null );
            }
        }

        /// <summary>
        /// Tapping the back button goes through OnCancel, the same path as the back key, so the
        /// button sound plays before the screen exits.
        /// </summary>
        protected virtual void BackButtonTapped( object sender, UIEvent e )
        { OnCancel(); }

        public override void Update( GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen )
        {
            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );

            _otherScreenHasFocus = otherScreenHasFocus;
            _coveredByOtherScreen = coveredByOtherScreen;

            _UIRoot.Update( gameTime );

            // Every component in the rotation list takes the sensor's current draw rotation and a
            // uniform scale built from its rotation scale.
            for ( int i=0; i<_rotationList.Count; i++ ) {
                _rotationList[i].Rotation = _sensorManager.GetDrawRotation();
                _rotationList[i].EffectScale = new Vector2( _sensorManager.GetDrawRotationScale() ); }

            DeviceOrientation orientation = _sensorManager.GetOrientation();
            if ( _orientation != orientation ) {
                _orientation = orientation;
                SetbackButtonOrientation( _orientation ); }

            // Each title's alpha is the sensor's weight for its orientation times _titleAlpha; for
            // example a sensor alpha of 0.5 with _titleAlpha 0.8 draws the title at 0.4.
            if ( _portraitUpTitle != null ) { _portraitUpTitle.EffectAlpha = _sensorManager.GetDrawPortraitUpAlpha() * _titleAlpha; }
            if ( _portraitDownTitle != null ) { _portraitDownTitle.EffectAlpha = _sensorManager.GetDrawPortraitDownAlpha() * _titleAlpha; }
            if ( _landscapeLeftTitle != null ) { _landscapeLeftTitle.EffectAlpha = _sensorManager.GetDrawLandscapeLeftAlpha() * _titleAlpha; }
            if ( _landscapeRightTitle != null ) { _landscapeRightTitle.EffectAlpha = _sensorManager.GetDrawLandscapeRightAlpha() * _titleAlpha; }
        }

        public override void HandleInput( GameTime gameTime, InputState input )
        {
            base.HandleInput( gameTime, input );

            // Raw touches become zero-length gestures: a press adds a Hold and a release adds a
            // DragComplete at the touch point, so components react at once to touch down and up.
            // They are appended before the loop below and handled with the real gestures this
            // frame.
            foreach ( TouchLocation location in input.TouchState ) {
                if ( location.State == TouchLocationState.Pressed ) {
                    input.Gestures.Add( new GestureSample( GestureType.Hold, TimeSpan.Zero, location.Position, location.Position, Vector2.Zero, Vector2.Zero ) ); }
                if ( location.State == TouchLocationState.Released ) {
                    input.Gestures.Add( new GestureSample( GestureType.DragComplete, TimeSpan.Zero, location.Position, location.Position, Vector2.Zero, Vector2.Zero ) ); } }

            foreach ( GestureSample gesture in input.Gestures )
            {
                // Flicks are passed on at the position of the last other gesture rather than their
                // own and do not update it; only their delta is converted.
                if ( gesture.GestureType == GestureType.Flick )
                {
                    Vector2 delta = _camera.MenuToNativeNoOrigin( gesture.Delta );
                    _UIRoot.HandleGesture( gesture.GestureType, _lastKnownPosition - _topLeftOfDisplay,
                        _lastKnownPosition - _topLeftOfDisplay, delta );
                }
                else
                {
                    // Positions go from menu to native space including the origin, deltas without
                    // it, and positions are then made relative to the display's top-left. For
                    // example a native point at (120, 80) with the display starting at (20, 0)
                    // reaches the UI as (100, 80).
                    Vector2 position = _camera.MenuToNative( gesture.Position );
                    Vector2 lastPosition = _camera.MenuToNative( gesture.Position );
                    Vector2 delta = _camera.MenuToNativeNoOrigin( gesture.Delta );
                    _UIRoot.HandleGesture( gesture.GestureType, position - _topLeftOfDisplay,
                        lastPosition - _topLeftOfDisplay, delta );
                    _lastKnownPosition = position;
                }
            }
        }

        protected override void OnCancel()
        {
            // playing sound before base.OnCancel() so object is still alive and not disposed !
            _audioPolicy.PlaySound( _buttonSound, 1f, 0f, false, true );
            base.OnCancel(); } // will result in unloading

        /// <summary>
        /// Tells the client which item was chosen; does nothing when no handler is set or after
        /// Unload has cleared it.
        /// </summary>
        protected void SendClientEvent( MenuEvent.MenuItem selectedItem )
        { if ( _clientEvent != null ) { _clientEvent( this, new MenuEvent( selectedItem ) ); } }

        /// <summary>
        /// Builds four copies of the title, each scaled 2x and rotated for one orientation, set on
        /// opposite sides of the menu container's centre. Call once after Activate; later text
        /// changes go through UpdateTitle.
        /// </summary>
        protected void SetTitle( string text, Color color, UIContainer menuContainer )
        { // _portraitUpTitle and _portraitDownTitle are container-aligned
          // _landscapeLeftTitle and _landscapeRightTitle are screen-aligned
            SpriteFont spriteFont = ScreenManager.Font;
            // Distance from the centre to each title: half the container's full extent including
            // padding on both sides, plus one font line. For example LineSpacing 20, available
            // width 400 and padding 10 give 20 + 0.5 * (400 + 20) = 230.
            float ltitleLeft = spriteFont.LineSpacing + 0.5f * ( menuContainer.GetAvailableWidth( null, null ) + menuContainer.Padding.X * 2f );
            float ptitleLeft = spriteFont.LineSpacing + 0.5f * ( menuContainer.GetAvailableHeight( null, null ) + menuContainer.Padding.Y * 2f );

            _portraitUpTitle = new UIText( _contentManager, text, ScreenManager.Font, color );
            _portraitUpTitle.SetHAlign( HAlignRule.CenterInContainer, _UIRoot );
            // Portrait copies are offset vertically by ptitleLeft with opposite signs; the
            // landscape copies below are offset horizontally by ltitleLeft.
            _portraitUpTitle.SetVAlign( -ptitleLeft, VAlignRule.CenterInContainer, _UIRoot );
            _portraitUpTitle.Scale = new Vector2( 2f );
            _portraitUpTitle.EffectAlpha = _sensorManager.GetDrawPortraitUpAlpha();
            _portraitUpTitle.AddTo( _UIRoot );

            _portraitDownTitle = new UIText( _contentManager, text, ScreenManager.Font, color );
            _portraitDownTitle.SetHAlign( HAlignRule.CenterInContainer, _UIRoot );
            _portraitDownTitle.SetVAlign( ptitleLeft, VAlignRule.CenterInContainer, _UIRoot );
            _portraitDownTitle.Scale = new Vector2( 2f );
            _portraitDownTitle.EffectAlpha = _sensorManager.GetDrawPortraitDownAlpha();
            // Rotations of 180, 270 and 90 degrees turn each copy to match its orientation.
            _portraitDownTitle.EffectRotation = MathHelper.ToRadians( 180f );
            _portraitDownTitle.AddTo( _UIRoot );

            _landscapeLeftTitle = new UIText( _contentManager, text, ScreenManager.Font, color );
            _landscapeLeftTitle.SetHAlign( -ltitleLeft, HAlignRule.CenterInContainer, _UIRoot );
            _landscapeLeftTitle.SetVAlign( VAlignRule.CenterInContainer, _UIRoot );
            _landscapeLeftTitle.Scale = new Vector2( 2f );
            _landscapeLeftTitle.EffectAlpha = _sensorManager.GetDrawLandscapeLeftAlpha();
            _landscapeLeftTitle.EffectRotation = MathHelper.ToRadians( 270f );
            _landscapeLeftTitle.AddTo( _UIRoot );

            _landscapeRightTitle = new UIText( _contentManager, text, ScreenManager.Font, color );
            _landscapeRightTitle.SetHAlign( ltitleLeft, HAlignRule.CenterInContainer, _UIRoot );
            _landscapeRightTitle.SetVAlign( VAlignRule.CenterInContainer, _UIRoot );
            _landscapeRightTitle.Scale = new Vector2( 2f );
            _landscapeRightTitle.EffectAlpha = _sensorManager.GetDrawLandscapeRightAlpha();
            _landscapeRightTitle.EffectRotation = MathHelper.ToRadians( 90f );
            _landscapeRightTitle.AddTo( _UIRoot );
        }

        /// <summary>
        /// SetTitle must have run first. Each copy's change is reported to the UIRoot so the tree
        /// can lay out the resized text.
        /// </summary>
        protected void UpdateTitle( string text, Color color )
        {
            _portraitUpTitle.SetText( text, color );
            _UIRoot.ChildUpdated( _portraitUpTitle );
            _portraitDownTitle.SetText( text, color );
            _UIRoot.ChildUpdated( _portraitDownTitle );
            _landscapeLeftTitle.SetText( text, color );
            _UIRoot.ChildUpdated( _landscapeLeftTitle );
            _landscapeRightTitle.SetText( text, color );
            _UIRoot.ChildUpdated( _landscapeRightTitle );
        }

        public override void PreDraw( GameTime gameTime )
        { SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Both passes get TransitionAlpha so the UI fades with the screen transition, and the
            // display's top-left as the offset matching the display-relative input coordinates.
            _UIRoot.PreDraw( spriteBatch, TransitionAlpha, _topLeftOfDisplay );
            base.PreDraw( gameTime ); }

        public override void Draw( GameTime gameTime )
        { SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            _UIRoot.Draw( spriteBatch, _camera.GetMenuMatrix(), TransitionAlpha, _topLeftOfDisplay );
            base.Draw( gameTime ); }
    }
}
