/*
 * Holds two same-sized render targets used in alternation and resizes them from frame-rate
 * samples. Swap exchanges which target is In and which is Out. MonitorPerformance keeps a rolling
 * window of FPS readings. When the average leaves a band just below the target, it recreates both
 * targets at a fraction of the screen size equal to average over target and gives the same
 * fraction to the shared camera's BufferZoom. Bounds is the current render size at the origin, and
 * ScreenBounds is the full viewport.
 */
namespace Renlevan
{
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;



	public class ScreenBuffers
	{
 		private GraphicsDevice _graphicsDevice;

		private PresentationParameters _pp;
 		private RenderTarget2D _inBuffer;
		private RenderTarget2D _outBuffer;
		private RenderTarget2D _swapBuffer;
		
		private Rectangle _bufferBounds;
		private Rectangle _screenBounds;
		
		/// <summary>
		/// The high and low watermarks bound the band of average FPS that needs no resize. The band
		/// is _fpsRange wide and starts with its top at the target.
		/// </summary>
		private int _fpsTarget;
		private int _fpsLowWater;
		private int _fpsHighWater;
		private int _fpsRange;
		
		private Queue<int> _fpsQueue;
		private int _fpsSampleSize;
		private int _fpsAverage;
		
		private float _fpsRatio;
		
		private Camera2D _camera;
			
        public RenderTarget2D InBuffer
        {
			get
			{
				return _inBuffer;
			}
		}
        public RenderTarget2D OutBuffer
        {
			get
			{
				return _outBuffer;
			}
		}
        public Rectangle Bounds
        {
			get
			{
				return _bufferBounds;
			}
		}
        public Rectangle ScreenBounds
        {
			get
			{
				return _screenBounds;
			}
		}
		
		public ScreenBuffers( GraphicsDevice graphicsDevice, int fpsTarget, int fpsRange, int fpsSampleSize )
		{
			_graphicsDevice = graphicsDevice;
			int vpWidth = _graphicsDevice.Viewport.Width;
			int vpHeight = _graphicsDevice.Viewport.Height;
		
			_pp = _graphicsDevice.PresentationParameters;
			
			DepthFormat depthFormat = default(DepthFormat);
			SurfaceFormat surfaceFormat = _pp.BackBufferFormat;
			depthFormat = _pp.DepthStencilFormat;
			
            // The initial targets match the viewport and the back buffer's format, depth format
            // and multisample count.
            _inBuffer = new RenderTarget2D(_graphicsDevice, vpWidth, vpHeight, false, surfaceFormat, depthFormat, _pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
			_outBuffer = new RenderTarget2D(_graphicsDevice, vpWidth, vpHeight, false, surfaceFormat, depthFormat, _pp.MultiSampleCount, RenderTargetUsage.DiscardContents);

			// The viewport bounds may carry an offset, so the buffer bounds copy only the size and
			// sit at the origin.
			_screenBounds = _graphicsDevice.Viewport.Bounds;
			_bufferBounds = new Rectangle( 0, 0, _screenBounds.Width, _screenBounds.Height );
		
			_fpsTarget = fpsTarget;
			_fpsRange = fpsRange;
			
			_fpsHighWater = _fpsTarget;
			_fpsLowWater = _fpsHighWater - _fpsRange;
			
			_fpsQueue = new Queue<int>();
			_fpsSampleSize = fpsSampleSize;
			
			// The camera comes from shared global data and must already be a Camera2D when this is
			// constructed, or the cast throws.
			_camera = (Camera2D)PlatformSupport.GlobalData.Camera;
		}
		
		/// <summary>
		/// Nulls the fields after disposal, so a second call does nothing. In and Out are null
		/// until MonitorPerformance recreates them.
		/// </summary>
		public void UnloadContent()
		{
			if ( _inBuffer != null )
			{
				_inBuffer.Dispose();
				_inBuffer = null;
			}
			if ( _outBuffer != null )
			{
				_outBuffer.Dispose();
				_outBuffer = null;
			}
		}
		
		/// <summary>
		/// Only the references are exchanged. Both targets keep their size and contents.
		/// </summary>
		public void Swap()
		{
			_swapBuffer = _inBuffer;
			_inBuffer = _outBuffer;
			_outBuffer = _swapBuffer;
		}
		
		/// <summary>
		/// Expected once per frame or sample with the current frame rate.
		/// </summary>
		public void MonitorPerformance(int currentFPS)
		{
			_fpsQueue.Enqueue( currentFPS );
			// Nothing is judged until the queue holds more than _fpsSampleSize readings. Each
			// reading after that drops the oldest, so the integer average always covers the last
			// _fpsSampleSize values.
			if ( _fpsQueue.Count > _fpsSampleSize )
			{
				_fpsQueue.Dequeue();
				_fpsAverage = (int)_fpsQueue.Average();
				
				_fpsRatio = (float)_fpsAverage / (float)_fpsTarget;
				// For example, with target 60, range 5 and an 800×480 screen, the low watermark
				// starts at 55. An average of 48 gives a ratio of 0.8, moves the band to 48–53 and
				// shrinks the buffers to 640×384. At half the target or less, nothing shrinks.
				if ( _fpsAverage < _fpsLowWater && _fpsRatio > 0.5f )
				{
					_fpsLowWater = _fpsAverage;
					_fpsHighWater = _fpsLowWater + _fpsRange;
					
					_bufferBounds.Width = (int)(_screenBounds.Width * _fpsRatio);
					_bufferBounds.Height = (int)(_screenBounds.Height * _fpsRatio);
					
					_camera.BufferZoom = _fpsRatio;
		           	// Old targets are disposed before replacement, and the new ones have no depth
		           	// buffer, unlike the ones made in the constructor.
					UnloadContent();
		           	_inBuffer = new RenderTarget2D(_graphicsDevice, _bufferBounds.Width, _bufferBounds.Height, false, _pp.BackBufferFormat, DepthFormat.None, _pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
					_outBuffer = new RenderTarget2D(_graphicsDevice, _bufferBounds.Width, _bufferBounds.Height, false, _pp.BackBufferFormat, DepthFormat.None, _pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
				}
				else if ( _fpsAverage > _fpsHighWater && _fpsAverage < _fpsTarget )
				{
					_fpsHighWater++;
					_fpsLowWater = _fpsHighWater - _fpsRange;

					_bufferBounds.Width = (int)(_screenBounds.Width * _fpsRatio);
					_bufferBounds.Height = (int)(_screenBounds.Height * _fpsRatio);

					_camera.BufferZoom = _fpsRatio;
					UnloadContent();
		           	_inBuffer = new RenderTarget2D(_graphicsDevice, _bufferBounds.Width, _bufferBounds.Height, false, _pp.BackBufferFormat, DepthFormat.None, _pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
					_outBuffer = new RenderTarget2D(_graphicsDevice, _bufferBounds.Width, _bufferBounds.Height, false, _pp.BackBufferFormat, DepthFormat.None, _pp.MultiSampleCount, RenderTargetUsage.DiscardContents);
				}
			}
		}
	}
}
