using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameStateManagement
{
    /// <summary>
    /// Stands between two sets of screens: Load tells every current screen to exit and puts
    /// this screen on top; once the others are gone it replaces itself with the new screens,
    /// showing "Loading..." meanwhile when their loading is slow.
    /// </summary>
    public class LoadingScreen : PhoneScreen
    {
        readonly bool _loadingIsSlow;
        readonly GameScreen[] _screensToLoad;
        bool _otherScreensAreGone;

        LoadingScreen(bool loadingIsSlow, GameScreen[] screensToLoad)
            : base(false)
        {
            _loadingIsSlow = loadingIsSlow;
            _screensToLoad = screensToLoad;

            // The screens to load can't be made again from the type alone.
            IsSerializable = false;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        public static void Load(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer, params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            screenManager.AddScreen(new LoadingScreen(loadingIsSlow, screensToLoad), controllingPlayer);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (_otherScreensAreGone)
            {
                ScreenManager screenManager = ScreenManager;
                screenManager.RemoveScreen(this);

                foreach (GameScreen screen in _screensToLoad)
                {
                    if (screen != null)
                    {
                        screenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                // Loading took long: the next frame must not try to catch up with it.
                screenManager.Game.ResetElapsedTime();
            }
        }

        /// <summary>
        /// The switch waits for a frame drawn with this screen alone, so the loading text is on
        /// screen while the new screens load.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (ScreenState == ScreenState.Active && ScreenManager.GetScreens().Length == 1)
            {
                _otherScreensAreGone = true;
            }

            if (_loadingIsSlow)
            {
                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                SpriteFont font = ScreenManager.Font;
                string message = Renlevan.Common.Localization.Localization.String_Loading;

                Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
                Vector2 textPosition = (new Vector2(viewport.Width, viewport.Height) - font.MeasureString(message)) / 2;

                spriteBatch.Begin();
                spriteBatch.DrawString(font, message, textPosition, Color.White * TransitionAlpha);
                spriteBatch.End();
            }

            base.Draw(gameTime);
        }
    }
}
