/*
 * Pairs a reduction factor with the render target that holds one reduction step's result, stored
 * in public fields set by the constructor.
 */
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class ShadowMapReductionStep
    {
        public int ReductionPower;
        public RenderTarget2D RenderTarget;

        public ShadowMapReductionStep(int reductionFactor, RenderTarget2D renderTarget)
        {
            ReductionPower = reductionFactor;
            RenderTarget = renderTarget;
        }
    }

}
