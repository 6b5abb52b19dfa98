/*
 * Adds a glow to the screen by shrinking the input image through half, quarter and eighth-size
 * render targets, each step filtered linearly, which blurs it. The final pass clears OutBuffer to
 * black and adds the sharp original and the stretched eighth-size image together. The blurred
 * layer is scaled by the phaser's current value, so at 0 the output equals the input. The buffers
 * are sized once from the view resolution, while Draw sizes the regions it uses from the current
 * screen bounds each call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using PlatformSupport;

namespace Renlevan
{
public class ScreenLightEffect : ScreenEffect
{
	private RenderTarget2D _halfBuffer;
	private RenderTarget2D _quarterBuffer;
	private RenderTarget2D _eighthBuffer;
	private RenderTarget2D _sixteenthBuffer;

	Rectangle _halfBounds;
	Rectangle _quarterBounds;
	Rectangle _eighthBounds;
	Rectangle _sixteenthBounds;

	public ScreenLightEffect( GraphicsDevice graphicsDevice, SpriteBatch spriteBatch ) : base( graphicsDevice, spriteBatch )
	{
		var presentInfo = _graphicsDevice.PresentationParameters;
		DepthFormat depth = DepthFormat.None;
		
		depth = presentInfo.DepthStencilFormat;
		// With an 800x480 view the buffers are 400x240, 200x120 and 100x60.
		int width = PlatformSupport.GlobalData.ViewResolution.Width;
		int height = PlatformSupport.GlobalData.ViewResolution.Height;


		_halfBounds = new Rectangle(0, 0, width / 2, height / 2 );
		_quarterBounds = new Rectangle(0, 0, width / 4, height / 4 );
		_eighthBounds = new Rectangle(0, 0, width / 8, height / 8 );
		_sixteenthBounds = new Rectangle(0, 0, width / 16, height / 16 );

		_halfBuffer = new RenderTarget2D( _graphicsDevice, _halfBounds.Width, _halfBounds.Height, false, presentInfo.BackBufferFormat, depth, presentInfo.MultiSampleCount, RenderTargetUsage.DiscardContents );
		_quarterBuffer = new RenderTarget2D( _graphicsDevice, _quarterBounds.Width, _quarterBounds.Height, false, presentInfo.BackBufferFormat, depth, presentInfo.MultiSampleCount, RenderTargetUsage.DiscardContents );
		_eighthBuffer = new RenderTarget2D( _graphicsDevice, _eighthBounds.Width, _eighthBounds.Height, false, presentInfo.BackBufferFormat, depth, presentInfo.MultiSampleCount, RenderTargetUsage.DiscardContents );

	}

	public void Draw( ScreenBuffers screenBuffers )
	{
		// Only the part of the half buffer matching the current bounds is written, and the next
		// step reads back that same rectangle.
		_halfBounds.Width = screenBuffers.Bounds.Width/2;
		_halfBounds.Height = screenBuffers.Bounds.Height/2;
		_graphicsDevice.SetRenderTarget( _halfBuffer );

		// Opaque blending makes each downsample fully overwrite its target region.
		_spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone );
		_spriteBatch.Draw( screenBuffers.InBuffer, _halfBounds, screenBuffers.Bounds, Color.White );
		_spriteBatch.End();

		_quarterBounds.Width = screenBuffers.Bounds.Width/4;
		_quarterBounds.Height = screenBuffers.Bounds.Height/4;
		_graphicsDevice.SetRenderTarget( _quarterBuffer );

		_spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone );
		_spriteBatch.Draw( _halfBuffer, _quarterBounds, _halfBounds, Color.White );
		_spriteBatch.End();

		_eighthBounds.Width = screenBuffers.Bounds.Width/8;
		_eighthBounds.Height = screenBuffers.Bounds.Height/8;
		_graphicsDevice.SetRenderTarget( _eighthBuffer );

		_spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.Opaque, SamplerState.LinearClamp, DepthStencilState.None, RasterizerState.CullNone );
		_spriteBatch.Draw( _quarterBuffer, _eighthBounds, _quarterBounds, Color.White );
		_spriteBatch.End();

		_graphicsDevice.SetRenderTarget( screenBuffers.OutBuffer );
		_graphicsDevice.Clear( Color.Black );
		// Additive blending over black sums the two layers, so bright areas glow without darkening
		// the rest.
		_spriteBatch.Begin( SpriteSortMode.Deferred, BlendState.Additive );
		_spriteBatch.Draw( screenBuffers.InBuffer, screenBuffers.Bounds, screenBuffers.Bounds, Color.White );
		// Stretching the eighth-size image back to full size with linear filtering produces the
		// soft halo; Color.White times the phaser scales its strength.
		_spriteBatch.Draw( _eighthBuffer, screenBuffers.Bounds, _eighthBounds, Color.White * _phaser.CurrentFloat );
		_spriteBatch.End();

		screenBuffers.Swap();
	}
}
}
