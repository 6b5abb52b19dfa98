/*
 * Renders dynamic 2D lighting as a screen pass. Callers register shadow casters and light sources
 * under integer ids, and each Draw turns them into a caster map, shadows resolved per light, and
 * an additive light map that is blended over the scene buffer. LoadContent must run before Draw,
 * because it creates the effects, resolvers, caster map and light buffer. The two dictionaries are
 * the state shared between the add, move and remove calls and Draw. The phaser value gates drawing
 * and scales how strongly the light map is blended.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Renlevan
{
    /// <summary>
    /// Draws dynamic 2D lighting over the scene. It keeps casters and lights keyed by caller ids,
    /// and rebuilds the shadow map and light map on every Draw while it is phased in.
    /// </summary>
    public class ScreenShadowEffect : ScreenEffect
    {
        Random random = new Random();
        Vector2 lightPosition;
        Vector2 lightPosition2;

        Texture2D testTexture;
        Texture2D dot;
        Texture2D tileTexture;

        LightsFX lightsFX;
        ShadowMapResolver _shadowmapResolverA;
        ShadowMapResolver _shadowmapResolverB;
        ShadowMapResolver _shadowmapResolverC;
        ShadowCasterMap _shadowCasterMap;
        RenderTarget2D lightMapBuffer;
        Rectangle _lightSourceRect;
        Texture2D _lightSourceTexture;

        /// <summary>
        /// Each id maps to at most one caster, and Draw walks every entry on each frame.
        /// </summary>
        Dictionary<int, ShadowCaster> _shadowCasterList;
        Dictionary<int, LightSource_Android> _lightSourceList;

        /// <summary>
        /// The sprite sheet and rectangle are only stored here; no graphics resources exist until
        /// LoadContent runs.
        /// </summary>
        public ScreenShadowEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, Texture2D commonSpriteSheet, Rectangle lightRect)
            : base(graphicsDevice, spriteBatch)
        {
            _shadowCasterList = new Dictionary<int, ShadowCaster>();
            _lightSourceList = new Dictionary<int, LightSource_Android>();
            _lightSourceTexture = commonSpriteSheet;
            _lightSourceRect = lightRect;
        }

        public override void LoadContent(ContentManager content)
        {
            lightsFX = new LightsFX(content.Load<Effect>("resolveShadowsEffect"), 
                content.Load<Effect>("reductionEffect"), 
                content.Load<Effect>("2xMultiBlend"));
            _shadowmapResolverA = new ShadowMapResolver(_graphicsDevice, lightsFX, 128);
            _shadowmapResolverB = new ShadowMapResolver(_graphicsDevice, lightsFX, 96);
            _shadowmapResolverC = new ShadowMapResolver(_graphicsDevice, lightsFX, 192);

            _shadowCasterMap = new ShadowCasterMap(PrecisionSettings.Normal, _graphicsDevice, _spriteBatch);

            lightPosition = new Vector2(276, 276);
            lightPosition2 = new Vector2(560, 154);
            // The buffer takes the viewport size at the moment LoadContent runs.
            lightMapBuffer = new RenderTarget2D(_graphicsDevice, _graphicsDevice.Viewport.Width, _graphicsDevice.Viewport.Height);
        }

        public void AddShadowCaster(int id, List<Vector2> vectorList, Vector2 drawPosition)
        {
            // For an id that already exists, only the position changes; the vector list passed in
            // is ignored and the shape from the first add is kept.
            if (!_shadowCasterList.ContainsKey(id))
            {
                ShadowCaster shadowCaster = new ShadowCaster(PlatformSupport.GlobalData.RenlevanGame, vectorList, Color.White, drawPosition);
                _shadowCasterList.Add(id, shadowCaster);
            }
            else
            {
                _shadowCasterList[id].Position = drawPosition;
            }
        }

        public void RemoveShadowCaster(int id)
        {
            if (_shadowCasterList.ContainsKey(id))
            {
                _shadowCasterList.Remove(id);
            }
        }

        public void RemoveAllShadowCasters()
        {
            _shadowCasterList.Clear();
        }

        // Adds a new light source to the list, if it doesn't already exist. If it does, then its position, color and range are updated.
        public void AddLightSource(int id, Vector2 drawPosition, Color color, float range)
        {
            if (!_lightSourceList.ContainsKey(id))
            {
                // The float range is truncated to an int radius, so 150.7 becomes 150. Low quality
                // is set only at creation; the update branch leaves quality unchanged.
                _lightSourceList.Add(id, new LightSource_Android(_graphicsDevice, (int) range, LightAreaQuality.Low, color));
                _lightSourceList[id].Position = drawPosition;
            }
            else
            {
                _lightSourceList[id].Position = drawPosition;
                _lightSourceList[id].Color = color;
                _lightSourceList[id].Radius = (int) range;
            }
        }

        public void MoveLightSource(int id, Vector2 drawPosition)
        {
            LightSource_Android lightSource = null;
            // An unknown id leaves lightSource null, so the call does nothing.
            _lightSourceList.TryGetValue(id, out lightSource);
            if (lightSource != null)
            {
                lightSource.Position = drawPosition;
            }
        }

        public void RemoveLightSource(int id)
        {
            // Removing an id that is not present does nothing, as with RemoveShadowCaster.
            if (_lightSourceList.ContainsKey(id))
            {
                _lightSourceList.Remove(id);
            }
        }

        public void Reset()
        {
            // Clears both lights and casters, unlike RemoveAllShadowCasters, which clears only
            // casters.
            _shadowCasterList.Clear();
            _lightSourceList.Clear();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);           
        }

        int frameCounter;
        public void Draw(ScreenBuffers screenBuffers, Color drawColor)
        {
            // Called every frame: it draws only while the effect is phased in.
            if (_phaser.CurrentFloat == 0.0f)
            {
                return;
            }

            // The caster map is rebuilt from scratch on each frame, so a removed caster disappears
            // on the next Draw.
            _shadowCasterMap.StartGeneratingShadowCasteMap(false);
            foreach (ShadowCaster shadowCaster in _shadowCasterList.Values)
            {
                // The caster is drawn at Position minus Origin, so Position marks its origin
                // point. For example, position (100,50) with origin (16,16) puts the texture's
                // top-left corner at (84,34).
                _shadowCasterMap.AddShadowCaster(shadowCaster.Texture, shadowCaster.Position - shadowCaster.Origin, shadowCaster.Texture.Width, shadowCaster.Texture.Height);
            }
            _shadowCasterMap.EndGeneratingShadowCasterMap();

            if (frameCounter > 240 || frameCounter == 0)
            {
                frameCounter = 0;
            }

            if (_lightSourceList.Count > 0)
            {
                foreach (LightSource_Android lightSource in _lightSourceList.Values)
                {
                    // Every light resolves against the same caster map, so the map must be
                    // finished by EndGeneratingShadowCasterMap before this loop runs.
                    _shadowmapResolverA.ResolveShadows(_shadowCasterMap, lightSource, PostEffect.Only_BlurLow, lightSource.Position);
                }
            }

            frameCounter++;

            // Clearing to black keeps unlit areas dark. The additive blend makes overlapping
            // lights sum, and the camera matrix places lights in the same world coordinates as the
            // casters.
            _graphicsDevice.SetRenderTarget(lightMapBuffer);
            _graphicsDevice.Clear(Color.Black);
            _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive, null, null, null, null, _camera.GetGameMatrix(Vector2.One));
            foreach (LightSource_Android lightSource in _lightSourceList.Values)
            {
                lightSource.Draw(_spriteBatch);
            }
            _spriteBatch.End();
            // The lit scene goes to OutBuffer; after the swap it is the InBuffer the next draws use.
            lightsFX.PrintLightsOverTexture(screenBuffers.OutBuffer, _spriteBatch, _graphicsDevice, lightMapBuffer, screenBuffers.InBuffer, 0.95f * _phaser.CurrentFloat);
            screenBuffers.Swap();
        }
    }
}
