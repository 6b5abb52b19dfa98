using Microsoft.Xna.Framework.Graphics;

namespace Renlevan.Tests
{
    /// <summary>
    /// Shadow lighting with the content's effects (a real window and GraphicsDevice: run under
    /// Xvfb). Native coordinates are centred on the screen at one pixel per unit here.
    /// </summary>
    [Collection("GraphicsDevice")]
    public class ShadowTests : IDisposable
    {
        readonly TestGame _game;
        readonly GraphicsDevice _device;
        readonly SpriteBatch _spriteBatch;

        public ShadowTests()
        {
            _game = new TestGame();
            _game.RunOneFrame();
            _device = _game.GraphicsDevice;
            _spriteBatch = new SpriteBatch(_device);
            PlatformSupport.GlobalData.RenlevanGame = _game;
            PlatformSupport.GlobalData.Camera = new Camera2D(_device.Viewport, new Vector2(_device.Viewport.Width, _device.Viewport.Height));
        }

        public void Dispose()
        {
            _game.Dispose();
        }

        static Color TexelAt(RenderTarget2D target, int x, int y)
        {
            Color[] texel = new Color[1];
            target.GetData(0, new Rectangle(x, y, 1, 1), texel, 0, 1);
            return texel[0];
        }

        /// <summary>
        /// Draws the effect over an all-white scene; returns the target left bound and the texel
        /// at the scene's top-left corner, far from every light.
        /// </summary>
        Color DrawOverWhiteScene(ScreenShadowEffect effect, ScreenBuffers buffers, out RenderTarget2D boundAfter)
        {
            _device.SetRenderTarget(buffers.InBuffer);
            _device.Clear(Color.White);
            effect.Draw(buffers, Color.White);
            boundAfter = (RenderTarget2D)_device.GetRenderTargets()[0].RenderTarget;
            _device.SetRenderTarget(null);
            return TexelAt(buffers.InBuffer, 0, 0);
        }

        [Fact]
        public void LightAndCasterAddedAndMovedByIdAreDrawnOverTheScene()
        {
            ScreenShadowEffect effect = new ScreenShadowEffect(_device, _spriteBatch, null, Rectangle.Empty);
            effect.LoadContent(_game.Content);
            ScreenBuffers buffers = new ScreenBuffers(_device, 30, 5, 90);
            List<Vector2> square = new List<Vector2> { new Vector2(-10, -10), new Vector2(10, -10), new Vector2(10, 10), new Vector2(-10, 10) };

            // Id 1, as the game's snake head light.
            effect.AddLightSource(1, Vector2.Zero, Color.OrangeRed, 150f);
            effect.AddShadowCaster(7, square, new Vector2(60, 0));
            effect.MoveLightSource(1, new Vector2(-20, 10));
            effect.AddShadowCaster(7, null, new Vector2(80, 0));
            // A light with a new id sits where it is added.
            effect.AddLightSource(2, new Vector2(40, -30), Color.White, 100f);
            Dictionary<int, LightSource_Android> lights = (Dictionary<int, LightSource_Android>)typeof(ScreenShadowEffect)
                .GetField("_lightSourceList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(effect);
            Assert.Equal(new Vector2(40, -30), lights[2].Position);

            // Not phased in: the scene stays as it was drawn.
            RenderTarget2D bound;
            Assert.Equal(Color.White, DrawOverWhiteScene(effect, buffers, out bound));
            Assert.Same(buffers.InBuffer, bound);

            effect.PhaseIn(1);
            effect.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(16)));
            RenderTarget2D sceneBefore = buffers.InBuffer;
            Color unlit = DrawOverWhiteScene(effect, buffers, out bound);

            // The lit scene is the new InBuffer, still bound for the draws that follow, and the
            // light map keeps 5 percent of what no light reaches.
            Assert.NotSame(sceneBefore, buffers.InBuffer);
            Assert.Same(buffers.InBuffer, bound);
            Assert.InRange(unlit.R, 10, 15);
            Assert.Equal(unlit.R, unlit.B);
        }

        [Fact]
        public void CasterIsFilledInsideItsOutlineWhereTheCameraPutsIt()
        {
            ShadowCasterMap map = new ShadowCasterMap(PrecisionSettings.VeryHigh, _device, _spriteBatch);
            // An L: the notch at its inner corner is outside the outline.
            List<Vector2> outline = new List<Vector2> { new Vector2(-10, -10), new Vector2(10, -10), new Vector2(10, -4),
                new Vector2(-4, -4), new Vector2(-4, 10), new Vector2(-10, 10) };
            ShadowCaster caster = new ShadowCaster(_game, outline, Color.White, new Vector2(100, 50));

            map.StartGeneratingShadowCasteMap(false);
            map.AddShadowCaster(caster.Texture, caster.Position - caster.Origin, caster.Texture.Width, caster.Texture.Height);
            map.EndGeneratingShadowCasterMap();

            // Native (100, 50) is that far from the screen's centre.
            int x = _device.Viewport.Width / 2 + 100;
            int y = _device.Viewport.Height / 2 + 50;
            Assert.Equal(255, TexelAt(map.Map, x - 7, y - 7).A);
            Assert.Equal(255, TexelAt(map.Map, x + 8, y - 8).A);
            Assert.Equal(255, TexelAt(map.Map, x - 8, y + 8).A);
            Assert.Equal(0, TexelAt(map.Map, x + 5, y + 5).A);
            Assert.Equal(0, TexelAt(map.Map, x - 13, y).A);
        }
    }

    /// <summary>
    /// The whole game, started as the host starts it, on its first level (it has the Shadow
    /// effect).
    /// </summary>
    [Collection("GraphicsDevice")]
    public class ShadowLevelTests : GameHarness
    {
        [Fact]
        public void LevelWithTheShadowEffectDrawsFrames()
        {
            // A new game on level 0, with no popup to stop the game before its effects phase in. The
            // game ends once the game screen's shadow effect has drawn a few frames (its frame counter
            // moves only on the frames it draws).
            ScreenShadowEffect effect = null;
            ReturningPlayer();
            Play(() =>
            {
                MatoPeliScreen play = Screens().OfType<MatoPeliScreen>().First();
                WaitUntil(() => OnGame(() => (effect = Field<ScreenShadowEffect>(play, "_screenShadowEffect")) != null && Field<int>(effect, "frameCounter") >= 3), 60);
            });

            Assert.NotNull(effect);
            Assert.True(effect.IsActive);
            Assert.InRange(Field<int>(effect, "frameCounter"), 3, 241);
        }
    }
}
