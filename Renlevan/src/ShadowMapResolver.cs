using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Renders a light's lit area with its shadows, working at a fixed square size:
    /// the casters under the light are copied out of the caster map, turned into distances from
    /// the light, distorted so that each row holds one direction, reduced step by step to the
    /// nearest caster per direction (the shadow map), and drawn back as light and shadow into the
    /// light's render target, with the attenuation and blur the post effect names.
    /// </summary>
    public class ShadowMapResolver
    {
        private GraphicsDevice _graphicsDevice;
        private LightsFX _lightsFX;
        private QuadRenderComponent _quadRender;
        private SpriteBatch _spriteBatch;
        private int _baseSize;

        private RenderTarget2D _areaRT;
        private RenderTarget2D _distancesRT;
        private RenderTarget2D _distortRT;
        private RenderTarget2D _shadowsRT;
        private RenderTarget2D _blurRT;
        private List<ShadowMapReductionStep> _reductionSteps;

        // The DrawShadows technique of each attenuation group, in PostEffect order.
        private static readonly string[] _drawShadowsTechniques = { "DrawShadows", "DrawShadowsLinearAttenuation", "DrawShadowsCurveAttenuation" };

        public ShadowMapResolver(GraphicsDevice graphicsDevice, LightsFX lightsFX, int baseSize)
        {
            _graphicsDevice = graphicsDevice;
            _lightsFX = lightsFX;
            _baseSize = baseSize;
            _quadRender = new QuadRenderComponent();
            _spriteBatch = new SpriteBatch(graphicsDevice);

            _areaRT = new RenderTarget2D(graphicsDevice, baseSize, baseSize);
            _distancesRT = new RenderTarget2D(graphicsDevice, baseSize, baseSize);
            _distortRT = new RenderTarget2D(graphicsDevice, baseSize, baseSize);
            _shadowsRT = new RenderTarget2D(graphicsDevice, baseSize, baseSize);
            _blurRT = new RenderTarget2D(graphicsDevice, baseSize, baseSize);

            // Each step halves the width (rounding up) until two columns are left: 128 goes
            // 64, 32, 16, 8, 4, 2 and 96 goes 48, 24, 12, 6, 3, 2.
            _reductionSteps = new List<ShadowMapReductionStep>();
            int width = baseSize;
            for (int power = 1; width > 2; power++)
            {
                width = (width + 1) / 2;
                _reductionSteps.Add(new ShadowMapReductionStep(power, new RenderTarget2D(graphicsDevice, width, baseSize)));
            }
        }

        /// <summary>
        /// lightPosition is the light's centre in native coordinates, as the casters were given.
        /// The light's render target is left bound.
        /// </summary>
        public void ResolveShadows(ShadowCasterMap shadowCasterMap, LightSource_Android light, PostEffect postEffect, Vector2 lightPosition)
        {
            // The light's square in the caster map.
            Vector2 centre = Vector2.Transform(lightPosition, shadowCasterMap.Transform);
            float radius = Vector2.TransformNormal(new Vector2(light.Radius, 0), shadowCasterMap.Transform).Length();
            Rectangle area = new Rectangle((int)(centre.X - radius), (int)(centre.Y - radius), (int)(radius * 2), (int)(radius * 2));

            // Only the part inside the map is copied; the rest of the square stays empty.
            Rectangle inside = Rectangle.Intersect(area, shadowCasterMap.Map.Bounds);
            _graphicsDevice.SetRenderTarget(_areaRT);
            _graphicsDevice.Clear(Color.Transparent);
            if (inside.Width > 0 && inside.Height > 0)
            {
                float scale = _baseSize / (radius * 2);
                Rectangle destination = new Rectangle((int)((inside.X - area.X) * scale), (int)((inside.Y - area.Y) * scale),
                    (int)Math.Ceiling(inside.Width * scale), (int)Math.Ceiling(inside.Height * scale));
                _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
                _spriteBatch.Draw(shadowCasterMap.Map, destination, inside, Color.White);
                _spriteBatch.End();
            }

            _graphicsDevice.BlendState = BlendState.Opaque;
            _graphicsDevice.DepthStencilState = DepthStencilState.None;
            _graphicsDevice.RasterizerState = RasterizerState.CullNone;
            _graphicsDevice.SamplerStates[0] = SamplerState.PointClamp;

            ExecuteTechnique(_areaRT, _distancesRT, _lightsFX.ResolveShadowsEffect, "ComputeDistances");
            ExecuteTechnique(_distancesRT, _distortRT, _lightsFX.ResolveShadowsEffect, "Distort");

            // Each step keeps the nearer of two neighbouring texels.
            RenderTarget2D shadowMap = _distortRT;
            foreach (ShadowMapReductionStep step in _reductionSteps)
            {
                ExecuteTechnique(shadowMap, step.RenderTarget, _lightsFX.ReductionEffect, "HorizontalReduction");
                shadowMap = step.RenderTarget;
            }

            // The post effects come in groups of four: the group is the attenuation, the place in
            // it the blur.
            int attenuation = (int)postEffect / 4;
            int blur = (int)postEffect % 4;

            _graphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
            if (blur == 0)
            {
                ExecuteTechnique(shadowMap, light.RenderTarget, _lightsFX.ResolveShadowsEffect, _drawShadowsTechniques[attenuation]);
            }
            else
            {
                ExecuteTechnique(shadowMap, _shadowsRT, _lightsFX.ResolveShadowsEffect, _drawShadowsTechniques[attenuation]);
                EffectParameter blurDistance = _lightsFX.ResolveShadowsEffect.Parameters["BlurDistance"];
                if (blurDistance != null)
                {
                    blurDistance.SetValue(blur / (float)_baseSize);
                }
                ExecuteTechnique(_shadowsRT, _blurRT, _lightsFX.ResolveShadowsEffect, "BlurHorizontally");
                ExecuteTechnique(_blurRT, light.RenderTarget, _lightsFX.ResolveShadowsEffect, "BlurVertically");
            }
        }

        /// <summary>
        /// Draws source into the whole of destination through one technique of the effect.
        /// Parameters the effect does not have are left out.
        /// </summary>
        private void ExecuteTechnique(Texture2D source, RenderTarget2D destination, Effect effect, string techniqueName)
        {
            _graphicsDevice.SetRenderTarget(destination);
            LightsFX.SetTechnique(effect, techniqueName);

            EffectParameter texture = effect.Parameters["Texture"];
            if (texture != null)
            {
                texture.SetValue(source);
            }
            EffectParameter textureDimensions = effect.Parameters["TextureDimensions"];
            if (textureDimensions != null)
            {
                textureDimensions.SetValue(new Vector2(1f / source.Width, 1f / source.Height));
            }
            // The quad is given in clip space.
            EffectParameter matrixTransform = effect.Parameters["MatrixTransform"];
            if (matrixTransform != null)
            {
                matrixTransform.SetValue(Matrix.Identity);
            }

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                _quadRender.Render(_graphicsDevice, -Vector2.One, Vector2.One);
            }
        }
    }
}
