/*
 * Converts points between three coordinate spaces: the fixed native design resolution, display
 * pixels, and a game world seen through a camera that can move, rotate and zoom. The constructor
 * picks one uniform platform zoom that fits the native size on the display, and derives the
 * display's extent in native units. Each matrix scales by that zoom, sometimes times a buffer,
 * game or menu zoom, and most then translate to the screen-centre Origin. Only the game matrix is
 * cached; the game setters and a change of parallax invalidate it, while the other matrices are
 * rebuilt on every call.
 */
namespace Renlevan
{
	using System;
	using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Camera2D
    {
        public Vector2 Origin { get; set; }
        /// <summary>
        /// Display pixels per native unit, set by the constructor. Being an auto-property,
        /// assigning it later does not clear the cached game matrix.
        /// </summary>
        public float PlatformZoom { get; set; }
        /// <summary>
        /// The constructor never sets this, so it stays 0 until assigned. At 0 the menu matrices
        /// scale everything to a point and cannot be inverted by MenuToNative or
        /// MenuToNativeNoOrigin.
        /// </summary>
        public float MenuZoom { get; set; }
        // Game zoom used for game
        public float GameZoom 
        {
            get { return _gameZoom; }
            set { _gameZoom = value; _gameMatrixCache = null; }
        }
        public float GameRotation
        {
            get { return _gameRotation; }
            set { _gameRotation = value; _gameMatrixCache = null; }
        }
        public Vector2 GamePosition
        {
            get { return _gamePosition; }
            set { _gamePosition = value; _gameMatrixCache = null; }
        }

        public float BufferZoom 
        {
            get { return _bufferZoom; }
            set { _bufferZoom = value; _gameMatrixCache = null; }
        }


        /// <summary>
        /// Null means GetGameMatrix must rebuild. _gameMatrixParallax records the parallax the
        /// cached matrix was built for.
        /// </summary>
        Matrix? _gameMatrixCache = null;
        Vector2 _gameMatrixParallax = Vector2.Zero;
        float _gameZoom = 1.0f;
        float _gameRotation = 0.0f;
        Vector2 _gamePosition = Vector2.Zero;
        /// <summary>
        /// The whole display expressed in native units and centred on (0,0). It is computed once in
        /// the constructor and GetNativeProjection and GetZoomToFitNative both read it.
        /// </summary>
        public Rectangle displayBoundsAsNative;
        float _bufferZoom = 1.0f;

        public Camera2D(Viewport displayViewport, Vector2 nativeView)
        {
            // Screen centre in display pixels. For example, a 1080x1920 viewport gives (540, 960).
            Origin = new Vector2 (displayViewport.Width / 2.0f, displayViewport.Height / 2.0f) ;
            GameZoom = 1.0f;
            BufferZoom = 1.0f;

            // Compute zoom values
            float zoomA = (float)displayViewport.Width / nativeView.X;
            float zoomB = (float)displayViewport.Height / nativeView.Y;
            // The smaller ratio keeps the whole native area visible on both axes. Example: a
            // 1080x1920 display with a 720x1080 native view gives 1.5 and about 1.78, so the zoom
            // is 1.5.
            PlatformZoom = MathHelper.Min(zoomA, zoomB);

            // Compute display bounds (of the original system) as native
			int halfNativeWidth = (int)((displayViewport.Width + 0.5f) / ((float)PlatformZoom) * 0.5f);
			int halfNativeHeight = (int)((displayViewport.Height + 0.5f) / ((float)PlatformZoom) * 0.5f);
            // Spans -half to +half on each axis, so the example yields (-360, -640, 720, 1280).
            // The display shows more native space than the 720x1080 view on its longer axis.
            displayBoundsAsNative = new Rectangle(-halfNativeWidth, -halfNativeHeight, halfNativeWidth * 2, halfNativeHeight * 2);
        }

        public Rectangle GetDisplayBoundsAsNative ()
        {
            return displayBoundsAsNative;
        }

        public Matrix GetNativeProjection()
        {
            // Bottom is passed the larger y and top the smaller, so y grows downward as on screen.
            // Native (0,0) lands at the centre of clip space, with depth 0 to 1.
            return Matrix.CreateOrthographicOffCenter(displayBoundsAsNative.X, displayBoundsAsNative.Right, displayBoundsAsNative.Bottom, displayBoundsAsNative.Top, 0.0f, 1.0f);
        }

        public Matrix GetGameMatrix(Vector2 parallaxDistance)
        {
            // The cache is rebuilt when a setter clears it or when the parallax value differs
            // from the one it was built with.
            if (_gameMatrixCache == null || _gameMatrixParallax != parallaxDistance)
            {
                _gameMatrixParallax = parallaxDistance;
                // Row-vector order: shift so the parallax-scaled camera position becomes the
                // origin, rotate, scale by the combined zoom, then move to Origin. Example: zooms
                // 1.5 * 1 * 2 = 3, position (10,0), parallax (1,1), no rotation, Origin (540,960).
                // World point (20,0) becomes (10,0), then (30,0), then (570,960).
                _gameMatrixCache = Matrix.CreateTranslation(new Vector3(-(GamePosition * parallaxDistance), 0)) *
                                   Matrix.CreateRotationZ(GameRotation) *
                                   Matrix.CreateScale(PlatformZoom * BufferZoom * GameZoom, PlatformZoom * BufferZoom * GameZoom, 1) *
                                  Matrix.CreateTranslation(new Vector3(Origin, 0));
            }
            return _gameMatrixCache.Value;
        }

        public Matrix GetGameMatrixCustomZoom(float zoom)
        {
            // Rebuilt on each call and never cached. Parallax is ignored, which equals a parallax
            // of (1,1), and zoom takes the place of GameZoom.
            return Matrix.CreateTranslation(new Vector3(-GamePosition, 0)) *
                Matrix.CreateRotationZ(GameRotation) *
                Matrix.CreateScale(PlatformZoom * BufferZoom * zoom, PlatformZoom *  BufferZoom * zoom, 1) *
                Matrix.CreateTranslation(new Vector3(Origin, 0));
        }

		public Matrix GetGameMatrixCustomZoomNoOrigin(float zoom)
		{
			// Identical to GetGameMatrixCustomZoom except for the final translation, which is
			// zero. The camera position therefore maps to display pixel (0,0) rather than to
			// Origin.
			return Matrix.CreateTranslation(new Vector3(-GamePosition, 0)) *
				Matrix.CreateRotationZ (GameRotation) *
				Matrix.CreateScale(PlatformZoom * BufferZoom * zoom, PlatformZoom *  BufferZoom * zoom, 1) *
				Matrix.CreateTranslation(new Vector3(0, 0, 0));
		}

        public Matrix GetMenuMatrix()
        {
            // origin is at menu center!
            return Matrix.CreateTranslation(new Vector3(0, 0, 0)) *
                Matrix.CreateRotationZ(0) *
                    Matrix.CreateScale(PlatformZoom * MenuZoom, PlatformZoom * MenuZoom, 1) *
                        Matrix.CreateTranslation(new Vector3(Origin, 0));
        }

		public Matrix GetMenuMatrixNoOrigin()
		{
			// origin is at menu right lower
			return Matrix.CreateTranslation(new Vector3(0, 0, 0)) *
				Matrix.CreateRotationZ(0) *
				Matrix.CreateScale(PlatformZoom * MenuZoom, PlatformZoom * MenuZoom, 1) *
				Matrix.CreateTranslation(new Vector3(0, 0, 0));
		}

        public Matrix GetPlatformMatrix()
        {
            // origin is at menu center!
            return Matrix.CreateTranslation(new Vector3(0, 0, 0)) *
                Matrix.CreateRotationZ(0) *
                Matrix.CreateScale(PlatformZoom, PlatformZoom, 1) *
                Matrix.CreateTranslation(new Vector3(Origin, 0));
        }

        public float GetPlatformZoom()
        {
            // Overall factor from native units to pixels when the buffer zoom applies but no game
            // zoom does.
            return this.PlatformZoom * this.BufferZoom;
        }

        public float GetGameZoom()
        {
            // The same scale factor that GetGameMatrix applies, given as a single number.
            return this.PlatformZoom * this.GameZoom * this.BufferZoom;
        }

        public float GetMenuZoom()
        {
            return this.PlatformZoom * this.MenuZoom;
        }

        public float GetZoomToFitNative(int width, int height)
        {
            // Scale at which a width x height item fits inside the display bounds. Example: bounds
            // 720x1280 and item 360x800 give min(2, 1.6) = 1.6. A zero size makes that axis
            // +Infinity, so the other axis decides.
            float zoomA = (float)this.displayBoundsAsNative.Width / (float)width;
            float zoomB = (float)this.displayBoundsAsNative.Height / (float)height;
            return Math.Min(zoomA, zoomB);
        }

        public void Move(Vector2 displacement, bool respectRotation)
        {
            // The game matrix rotates the world by GameRotation. Rotating by the negative angle
            // turns a screen-direction displacement into world axes, so the view moves along the
            // screen's axes.
            if (respectRotation)
                displacement = Vector2.Transform(displacement, Matrix.CreateRotationZ(-GameRotation));

            // Goes through the GamePosition setter, which clears the cached game matrix.
            GamePosition += displacement;
        }



        public Vector2 NativeToGame(Vector2 worldPosition, Vector2 parallax)
        {
            // Despite the parameter name, the result is a display-pixel position: world point in,
            // screen point out.
            return Vector2.Transform(worldPosition, GetGameMatrix(parallax));
        }

        public Vector2 GameToNative(Vector2 screenPosition, Vector2 parallax)
        {
            Matrix gameMatrix = GetGameMatrix(parallax) ;
            // Uses the same parallax-aware cache as GetGameMatrix.
            Matrix inverseGameMatrix = Matrix.Invert(gameMatrix);
            return Vector2.Transform(screenPosition, inverseGameMatrix);
        }

        public Vector2 NativeToGameCustomZoom(Vector2 worldPosition, float zoom)
        {
            return Vector2.Transform(worldPosition, GetGameMatrixCustomZoom(zoom));
        }
        public Vector2 NativeToGameCustomZoomNoOrigin(Vector2 worldPosition, float zoom)
        {
            return Vector2.Transform(worldPosition, GetGameMatrixCustomZoomNoOrigin(zoom));
        }

        public Vector2 NativeToMenu(Vector2 worldPosition)
        {
            return Vector2.Transform(worldPosition, GetMenuMatrix());
        }

        public Vector2 MenuToNative(Vector2 screenPosition)
        {
            // The menu matrix is built and inverted on every call, so cache the inverse when
            // converting many points.
            return Vector2.Transform(screenPosition, Matrix.Invert(GetMenuMatrix()));
        }

        public Vector2 MenuToNativeNoOrigin(Vector2 screenPosition)
        {
            return Vector2.Transform(screenPosition, Matrix.Invert(GetMenuMatrixNoOrigin()));
        }

        public Vector2 PlatformToNative(Vector2 screenPosition)
        {
            // Maps a display pixel to native units measured from the screen centre, e.g. (540,960)
            // becomes (0,0) in the example above.
            return Vector2.Transform(screenPosition, Matrix.Invert(GetPlatformMatrix()));
        }

        public Vector2 NativeToPlatform(Vector2 worldPosition)
        {
            return Vector2.Transform(worldPosition, GetPlatformMatrix());
        }

    }
}
