/*
 * Shows a full-screen interstitial ad from the ad manager, with a loading spinner while one is
 * fetched. Activate either shows an ad that is already available, or creates or refreshes the ad
 * service and draws the spinner. AdManagerCallback then reacts to the availability, opening and
 * closing events. Update runs a countdown in _timeout: the back button is enabled after 5000 ms,
 * and if no ad has arrived the screen cancels itself at 9000 ms. OnCancel exits the screen once
 * and undoes the muting and draw suppression that AdOpened applies. CreateUI, DestroyUI,
 * CreateSpinner and CreateAd build and tear down the container tree inside _UIRoot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

using GameStateManagement;
using AdManagement;

using Renlevan.Common.Localization;

namespace Renlevan
{
    public class InterstitialAdUIScreen : PhoneUIScreen
    {
        /// <summary>
        /// Looked up from the game's services in Activate and null until then, which is why Unload
        /// checks it before clearing the callback.
        /// </summary>
        private IAdManager _adManager = null;

        private UIContainer _menuContainer = null;
        private UIContainer _adContainer = null;
        private UIAnimation _spinnerGraphic = null;
        private UIGraphic _adGraphic = null;
        private UIText _loadingText = null;
        private UIText _noAdText = null;

        /// <summary>
        /// Set once an ad is available, either at activation or through the AdAvailable callback.
        /// Update uses it to decide whether the timeout cancels the screen, and the callback uses
        /// it to ignore later AdAvailable events.
        /// </summary>
        private bool _adReceived;
        /// <summary>
        /// Makes OnCancel run its body only once, since both the timeout in Update and the AdClosed
        /// callback call it.
        /// </summary>
        private bool _screenCancelled;
        /// <summary>
        /// Target URL of the image shown by CreateAd; AdTapped opens it only when it is set.
        /// </summary>
        private string _adUrl = null;
        /// <summary>
        /// Milliseconds. It counts down from 5000 to enable the back button, then keeps going
        /// negative while no ad has arrived; below -4000 the screen cancels.
        /// </summary>
        private int _timeout = 5000;

        /// <summary>
        /// Layout sizes are set in Activate. The default 300x300 box holds the spinner and the
        /// no-ad message, the maximum (display minus 64 on each axis) is what a large image is
        /// shrunk to fit, and the 400x400 minimum is what a small image is enlarged to.
        /// </summary>
        private Vector2 _defaultAdSize = Vector2.Zero;
        private Vector2 _maxAdSize = Vector2.Zero;
        private Vector2 _minAdSize = Vector2.Zero;

        public InterstitialAdUIScreen() : base(null)
        {
            // Set to false because there is not always a back button function.
            _backButtonEnabled   = false;
            _adReceived          = false;
            _screenCancelled     = false;
        }

        // Load graphics content for the game.
        public override void Activate( bool instancePreserved )
        {
            base.Activate(instancePreserved);

            _defaultAdSize = new Vector2(300, 300);

            // Example: a 720x1280 display gives a maximum ad area of 656x1216.
            Rectangle bounds = _camera.GetDisplayBoundsAsNative();
            _maxAdSize.X = bounds.Width - 64;
            _maxAdSize.Y = bounds.Height - 64;

            _minAdSize = new Vector2(400, 400);
        
            // Runs only on a fresh activation; a preserved instance keeps the manager, callback
            // registration and UI it already had.
            if (!instancePreserved)
            {
                Microsoft.Xna.Framework.Game game = PlatformSupport.GlobalData.RenlevanGame;
                _adManager = (IAdManager)game.Services.GetService(typeof(IAdManager));

                // An ad fetched earlier can be shown at once, so no spinner UI is built and the
                // back button is enabled immediately.
                if ( _adManager.GetAdStatus( AdServiceID.RenlevanAd, AdType.Interstitial) == AdStatus.AdAvailable )
                {
                    _adReceived = true;

                    EnableBackButton(true);

                    // Registered before ShowAd, so AdOpened and AdClosed for this showing go to
                    // AdManagerCallback, which mutes music, suppresses drawing and finally cancels
                    // the screen.
                    _adManager.SetClientCallback(AdManagerCallback);
                    _adManager.ShowAd(AdServiceID.RenlevanAd, AdType.Interstitial, null);
                }
                else
                {
                    // In this branch, the AdAvailable case of the callback is what eventually
                    // shows the ad.
                    _adManager.SetClientCallback(AdManagerCallback);
                
                    // A service still in the NotCreated state has to be created before it can
                    // prefetch. Otherwise the existing ad is refreshed.
                    if ( _adManager.GetServiceStatus(AdServiceID.RenlevanAd) == AdServiceStatus.NotCreated )
                    {
                        _adManager.CreateService(AdServiceID.RenlevanAd);
                        _adManager.PrefetchAd(AdServiceID.RenlevanAd, AdType.Interstitial);
                    }
                    else
                    {
                        _adManager.RefreshAd(AdServiceID.RenlevanAd, AdType.Interstitial);
                    }
                
                    // The spinner sits in the default-size container until AdManagerCallback tears
                    // the UI down on AdAvailable.
                    CreateUI(_defaultAdSize);
                    CreateSpinner();
                }

                // Starts the countdown that Update uses; see _timeout.
                _timeout = 5000;
            }
        }

        public override void Unload()
        {
            if (_adManager != null)
            {
                // Unregistering stops the ad manager from calling back into a screen that has been
                // unloaded.
                _adManager.SetClientCallback(null);   // Remove callback
            }

            base.Unload();
        }

        private void CreateUI(Vector2 adSize)
        {
            // Containers are sized only when created, so a different requested size forces a full
            // rebuild through DestroyUI rather than a resize. Example: moving from the 300x300
            // default to a 400x600 image tears down and recreates both containers.
            if ( (_adContainer != null) && (_adContainer.DrawSize != adSize) )
            {
                DestroyUI();
            }

            if ( _menuContainer == null )
            {
                // The menu container is 16 larger on each axis than the ad box, e.g. 316x316
                // around the 300x300 default.
                Vector2 buffer = new Vector2(16, 16);
                Vector2 menuSize = adSize + buffer;

                _menuContainer = new UIContainer( _contentManager );
                _menuContainer.SetDefaultSpacing(buffer, Vector2.Zero);

                _menuContainer.SetHAlign(HAlignRule.CenterInContainer, _UIRoot);
                _menuContainer.SetVAlign(VAlignRule.CenterInContainer, _UIRoot);
                _menuContainer.SetLayout(menuSize, FlowRule.NoFlow);
                _menuContainer.AddTo(_UIRoot);
            }
            
            if ( _adContainer == null )
            {
                _adContainer = new UIContainer(_contentManager);
                _adContainer.SetLayout(adSize, FlowRule.NoFlow);
                _adContainer.SetHAlign(HAlignRule.CenterInContainer, _menuContainer);
                _adContainer.SetVAlign(VAlignRule.CenterInContainer, _menuContainer);
                _adContainer.BackgroundColor = Color.Transparent;
                _adContainer.AddTo(_menuContainer);

                // For square ads only - if the ad had a different aspect ratio, it would need to be
                // recreated once we see what the graphic looks like. Can't rotate ad container because it
                // goes outside the bounds of the screen!
                if (adSize.X == adSize.Y)
                {
                    _rotationList.Add(_adContainer);
                }
            }
        }

        private void DestroyUI()
        {
            // The spinner and the ad graphic are removed first because they are children of
            // _adContainer, which is released below.
            DestroySpinner();

            if (_adGraphic != null)
            {
                _adContainer.RemoveChild(_adGraphic);
            }

            if (_menuContainer != null)
            {
                if (_adContainer != null)
                {
                    _rotationList.Remove(_adContainer);
                    _menuContainer.RemoveChild(_adContainer);
                    _adContainer = null;
                }

                // Clearing _UIRoot detaches the menu container. Both container fields end up null,
                // so the next CreateUI builds fresh ones.
                _UIRoot.RemoveAllChildren(true);
                _menuContainer = null;
            }
        }

        private void CreateSpinner()
        {
            // Makes sure the containers exist at the default size, rebuilding them if an ad-sized
            // layout is present, because the spinner is centred in _adContainer.
            CreateUI(_defaultAdSize);

            // No spinner is added once the no-ad message exists, so it does not cover that
            // message.
            if (_noAdText == null)
            {
                _spinnerGraphic = new UISpinner(_contentManager, Vector2.One);
                _spinnerGraphic.SetHAlign(HAlignRule.CenterInContainer, _adContainer);
                _spinnerGraphic.SetVAlign(VAlignRule.CenterInContainer, _adContainer);
                _spinnerGraphic.AddTo(_adContainer);

                _loadingText = new UIText(_contentManager, Localization.String_LoadingAd, ScreenManager.Font, Color.White);
                _loadingText.SetHAlign(HAlignRule.CenterInContainer, _adContainer);
                // The loading text sits 16 below the spinner, centred horizontally in the ad box.
                _loadingText.SetVAlign(16.0f, VAlignRule.BelowSibling, _spinnerGraphic);
                _loadingText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _loadingText.AddTo(_adContainer);
            }
        }

        private void DestroySpinner()
        {
            // Both fields are nulled after removal, so a second call, such as DestroyUI running
            // after CreateAd, finds nothing to remove.
            if (_spinnerGraphic != null)
            {
                _adContainer.RemoveChild(_spinnerGraphic);
                _spinnerGraphic = null;
            }

            if (_loadingText != null)
            {
                _adContainer.RemoveChild(_loadingText);
                _loadingText = null;
            }
        }

        private void CreateAd(EmbeddedAdData adData)
        {
            // Clears the spinner and any previous ad graphic before the new image is laid out.
            DestroySpinner();

            if (_adGraphic != null)
            {
                _adContainer.RemoveChild(_adGraphic);
            }

            if ( adData != null )
            {
				_adUrl = adData.AdUrl;

                if ( adData.AdImage != null )
                {
                    float width = adData.AdImage.Width;
                    float height = adData.AdImage.Height;
                    float rotation = 0.0f;
                    float scale = 1.0f;
                    DeviceOrientation orientation = _sensorManager.GetOrientation();

                    // A landscape image is given a quarter turn and its width and height are
                    // swapped, so the sizing below works on the rotated, taller footprint.
                    // Example: an 800x600 image is treated as 600x800 with rotation pi/2.
                    if (width > height)
                    {
                        rotation = MathHelper.PiOver2;

                        float tmpHeight = width;
                        width = height;
                        height = tmpHeight;

                        // LandscapeLeft adds a half turn, for a total of 3pi/2.
                        if (orientation == DeviceOrientation.LandscapeLeft)
                        {
                            rotation += MathHelper.ToRadians(180.0f);
                        }
                    }
                    else if ( orientation == DeviceOrientation.PortraitDown )
                    {
                        // A portrait image needs only a half turn, and only when the device is
                        // upside down.
                        rotation += MathHelper.ToRadians(180.0f);
                    }

                    // Shrinks by the smaller ratio so that both sides fit. Example: with a
                    // 656x1216 maximum, a 1000x1500 image gets scale min(0.656, 0.81) = 0.656 and
                    // a 656x984 container.
                    if (width > _maxAdSize.X || height > _maxAdSize.Y)
                    {
                        // Prevent ad from overflowing the screen bounds
                        scale = Math.Min(_maxAdSize.X / width, _maxAdSize.Y / height);
                        Vector2 rescaledSize = new Vector2(width, height) * scale;
                        CreateUI(rescaledSize);
                    }
                    else if ( width < _minAdSize.X && height < _minAdSize.Y )
                    {
                        // Make it at least the minimum size.
                        scale = Math.Max(_minAdSize.X / width, _minAdSize.Y / height);
                        // Enlarges by the larger ratio, but only when both sides are under the
                        // minimum. For example, 200x300 gives scale max(2.0, 1.33) = 2.0 and a
                        // 400x600 container. An image with either side at 400 or more keeps its
                        // size.
                        Vector2 rescaledSize = new Vector2(width, height) * scale;
                        CreateUI(rescaledSize);
                    }
                    else
                    {
                        // Sizes within the bounds are used as they are, at scale 1.
                        CreateUI(new Vector2(width, height));
                    }
                    
                    // The container's raster drawing is off while an image fills it, and is turned
                    // back on for the no-ad message below.
                    _adContainer.DrawRaster = false;
                    _adGraphic = new UIGraphic( _contentManager );
                    _adGraphic.SetGraphic( adData.AdImage );
                    // Scale and rotation go on the graphic itself; the container has already been
                    // sized to the scaled, rotated footprint.
                    _adGraphic.Scale = new Vector2(scale);
                    _adGraphic.EffectRotation = rotation;
                    _adGraphic.SetHAlign( HAlignRule.CenterInContainer, _adContainer);
                    _adGraphic.SetVAlign( VAlignRule.CenterInContainer, _adContainer);
                    _adGraphic.IsTappable = true;
                    // Tapping the image calls AdTapped.
                    _adGraphic.SetClientEvent(AdTapped);

                    _adContainer.AddChild(_adGraphic);
                }
            }

            // When no ad graphic has ever been set, for example because adData or its image was
            // null, a default-size box with the no-ad message is shown instead.
            if (_adGraphic == null)
            {
                CreateUI(_defaultAdSize);
                _adContainer.DrawRaster = true;
                _noAdText = new UIText(_contentManager, Localization.String_NoAdAvailable, ScreenManager.Font, Color.White);
                _noAdText.SetText(Localization.String_NoAdAvailable, Color.White);
                _noAdText.SetHAlign(HAlignRule.CenterInContainer, _adContainer);
                _noAdText.SetVAlign(VAlignRule.CenterInContainer, _adContainer);
                _noAdText.SetTextLayout(UIText.UITextLayout.SplitLines);
                _noAdText.AddTo(_adContainer);
            }
        }

        // Allows the game to run logic.
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Phase one counts down the minimum display time, then enables the back button.
            if (_timeout > 0)
            {
                // This is a minimum time to show the ad screen

                _timeout -= gameTime.ElapsedGameTime.Milliseconds;

                if ( _timeout <= 0 )
                {
                    EnableBackButton(true);
                }
            }
            else if (!_adReceived)
            {
                // Phase two keeps counting into negative values while no ad has arrived; -4000 is
                // reached 9000 ms after activation.
                _timeout -= gameTime.ElapsedGameTime.Milliseconds;

                if (_timeout < -4000)
                {
                    // If we still haven't gotten an ad after over nine seconds, get out.

                    OnCancel();
                }
            }
            else if (!_backButtonEnabled)
            {
                // Once an ad has arrived and the countdown is over, the back button is forced on
                // if it is still off.
                EnableBackButton(true);
            }
        }

        protected override void OnCancel()
        {
            // We consider this action callback to be the result that no ad was
            // available or that it was close already, so we need to return gracefully.
            if(!_screenCancelled)
            {
                // Set before anything else, so a second call does nothing.
                _screenCancelled = true;

                // Unregistering here keeps further ad events from reaching the exiting screen.
                _adManager.SetClientCallback(null);
                base.OnCancel();
                this.ExitScreen();

                // Reverses the AdOpened case: music ramps back to full volume and screen drawing
                // resumes.
                _audioPolicy.SetSongVolume(1.0f, 2000);
                this.ScreenManager.DisableDraw = false;
            }
        }

        /// <summary>
        /// Plays the button sound and opens the ad URL in the browser. The callback is cleared
        /// first, so later ad events, including AdClosed, are no longer delivered to this screen.
        /// </summary>
        protected void AdTapped(object sender, UIEvent e)
        {
            _audioPolicy.PlaySound(_buttonSound, 1.0f, 0f, false, true);

            _adManager.SetClientCallback(null);

            if (_adUrl != null)
            {
                PlatformSupport.Launcher.LaunchWebBrowser(_adUrl);
            }
        }

        private void AdManagerCallback(object sender, AdCallback callbackData)
        {
            // Only AdEvent callbacks are handled; any other event type is ignored.
            if (callbackData.eventType == AdCallback.EventType.AdEvent)
            {
                switch (callbackData.adStatus)
                {
                    case AdStatus.AdAvailable:
                        {
                            // The ad has finished prefetching
                            if (!_adReceived)
                            {
                                // Ignores availability from other services and any after the first
                                // ad, so this path calls ShowAd at most once per screen.
                                if (callbackData.adService == AdServiceID.RenlevanAd)
                                {
                                    _adReceived = true;

                                    // The spinner UI is no longer needed once ShowAd takes over
                                    // the display.
                                    this.DestroyUI();

                                    EnableBackButton(true);

                                    // Show the ad (it will automatically request a new one once its closed)
                                    _adManager.ShowAd(callbackData.adService, callbackData.adType, null);
                                }
                            }
                            break;
                        }
                    // Mutes the music at once and sets DisableDraw while the ad is open; OnCancel
                    // restores both.
                    case AdStatus.AdOpened:
                        {
                            // The ad is being shown
                            _audioPolicy.SetSongVolume(0, 0);
                            this.ScreenManager.DisableDraw = true;
                            break;
                        }
                    // AdClosed is the normal way this screen ends.
                    case AdStatus.AdClosed:
                        {
                            // The way this screen closes once the ad is done
                            OnCancel();
                            break;
                        }
                }
            }
        }
    }
}
