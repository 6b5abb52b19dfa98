using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Holds the lighting effects: resolveShadows turns a light's area into its lit and shadowed
    /// shape, reduction shrinks the distorted area to a shadow map, and blend puts the lights over
    /// the scene.
    /// </summary>
    public class LightsFX
    {
        public Effect ResolveShadowsEffect;
        public Effect ReductionEffect;
        public Effect BlendEffect;

        // Multiplies the target by the light map: src * dest + dest * (1 - src alpha). Drawn with
        // a tint of amount, a fully lit texel leaves the scene as it is and a black one keeps
        // (1 - amount) of it.
        private BlendState _multiplyBlend;

        public LightsFX(Effect resolveShadowsEffect, Effect reductionEffect, Effect blendEffect)
        {
            ResolveShadowsEffect = resolveShadowsEffect;
            ReductionEffect = reductionEffect;
            BlendEffect = blendEffect;

            _multiplyBlend = new BlendState();
            _multiplyBlend.ColorSourceBlend = Blend.DestinationColor;
            _multiplyBlend.ColorDestinationBlend = Blend.InverseSourceAlpha;
            _multiplyBlend.AlphaSourceBlend = Blend.Zero;
            _multiplyBlend.AlphaDestinationBlend = Blend.One;
        }

        /// <summary>
        /// Selects the named technique. An effect without it keeps its current technique.
        /// </summary>
        public static void SetTechnique(Effect effect, string name)
        {
            EffectTechnique technique = effect.Techniques[name];
            if (technique != null)
            {
                effect.CurrentTechnique = technique;
            }
        }

        /// <summary>
        /// Draws the scene into target (null for the back buffer) with the light map over it.
        /// amount is how far the light map darkens what it leaves unlit, 0 to 1.
        /// </summary>
        public void PrintLightsOverTexture(RenderTarget2D target, SpriteBatch spriteBatch, GraphicsDevice graphicsDevice, RenderTarget2D lightMap, RenderTarget2D scene, float amount)
        {
            graphicsDevice.SetRenderTarget(target);

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.PointClamp, DepthStencilState.None, RasterizerState.CullNone);
            spriteBatch.Draw(scene, Vector2.Zero, Color.White);
            spriteBatch.End();

            // An effect with its own vertex shader gets the sprite projection.
            Viewport viewport = graphicsDevice.Viewport;
            EffectParameter matrixTransform = BlendEffect.Parameters["MatrixTransform"];
            if (matrixTransform != null)
            {
                matrixTransform.SetValue(Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, -1));
            }
            spriteBatch.Begin(SpriteSortMode.Deferred, _multiplyBlend, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone, BlendEffect);
            spriteBatch.Draw(lightMap, Vector2.Zero, Color.White * amount);
            spriteBatch.End();
        }
    }
}
