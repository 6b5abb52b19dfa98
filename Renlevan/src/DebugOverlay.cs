/*
 * Draws a small debug readout over the game. It shows a frame rate plus interval and length
 * figures that other code pushes in through SetIntervals and SetLengths. Draw counts frames, and
 * Update turns that count into a per-second rate.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class DebugOverlay : DrawableGameComponent
    {
        /// <summary>
        /// A private ContentManager, so UnloadContent releases only the font loaded here and leaves
        /// the game's shared content alone.
        /// </summary>
        private ContentManager content;
        private SpriteBatch spriteBatch;
        private SpriteFont spriteFont;

        private int frameRate = 0;
        private int frameCounter = 0;

        private int minInterval;
        private int currentInterval;
        private int maxInterval;

        private int currentLength;
        private int targetLength;

        private TimeSpan elapsedTime = TimeSpan.Zero;

        public int FrameRate
        {
            get
            {
                return frameRate;
            }
        }

        public DebugOverlay(Game game) : base(game)
        {
            content = new ContentManager(game.Services, game.Content.RootDirectory);
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont = content.Load<SpriteFont>("menufont");
        }

        protected override void UnloadContent()
        {
            content.Unload();
        }

        public void SetIntervals(int min, int current, int max)
        {
            minInterval = min;
            currentInterval = current;
            maxInterval = max;
        }

        public void SetLengths(int current, int target)
        {
            currentLength = current;
            targetLength = target;
        }

        public override void Update(GameTime gameTime)
        {
            // Once more than a second has built up, one second is subtracted instead of resetting
            // to zero, so the leftover carries into the next window. The frames drawn in the
            // finished window become FrameRate.
            elapsedTime += gameTime.ElapsedGameTime;

            if (elapsedTime > TimeSpan.FromSeconds(1))
            {
                elapsedTime -= TimeSpan.FromSeconds(1);

                frameRate = frameCounter;
                frameCounter = 0;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            // Counting here means FrameRate reports drawn frames, which can be fewer than updates
            // when the game skips draws.
            frameCounter++;

            string fpsString = string.Format("FPS: {0}", frameRate);
            string speedString = string.Format("SPEED: {0} ({1}-{2})", currentInterval, minInterval, maxInterval);
            string lengthString = string.Format("LENGTH: {0} (--{1})", currentLength, targetLength);

            Color colorBorder = Color.Black;

            // Each line is drawn twice: black one pixel down and right as a shadow, then white on
            // top. Rows are 15 pixels apart.
            spriteBatch.Begin();
            spriteBatch.DrawString(spriteFont, fpsString, new Vector2(33, 33), colorBorder);
            spriteBatch.DrawString(spriteFont, fpsString, new Vector2(32, 32), Color.White);
            spriteBatch.DrawString(spriteFont, speedString, new Vector2(33, 48), colorBorder);
            spriteBatch.DrawString(spriteFont, speedString, new Vector2(32, 47), Color.White);
            spriteBatch.DrawString(spriteFont, lengthString, new Vector2(33, 63), colorBorder);
            spriteBatch.DrawString(spriteFont, lengthString, new Vector2(32, 62), Color.White);
            spriteBatch.End();
        }
    }
}
