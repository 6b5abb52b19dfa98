using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    /// <summary>
    /// Collects coloured vertices between Begin and End and draws them as lines or triangles.
    /// Positions are in pixels of the current viewport, with 0,0 at its top-left corner.
    /// </summary>
    public class PrimitiveBatch
    {
        // A multiple of both 2 and 3, so a full buffer always holds whole lines or triangles
        private const int BUFFER_SIZE = 600;

        private GraphicsDevice _graphicsDevice;
        private BasicEffect _basicEffect;
        private VertexPositionColor[] _vertices = new VertexPositionColor[BUFFER_SIZE];
        private int _vertexCount;
        private PrimitiveType _primitiveType;
        private int _verticesPerPrimitive;
        private bool _hasBegun;

        public PrimitiveBatch(GraphicsDevice graphicsDevice)
        {
            _graphicsDevice = graphicsDevice;

            _basicEffect = new BasicEffect(_graphicsDevice);
            _basicEffect.VertexColorEnabled = true;
            _basicEffect.View = _basicEffect.World = Matrix.Identity;
        }

        /// <summary>
        /// Starts a batch of lines (LineList) or triangles (TriangleList).
        /// </summary>
        public void Begin(PrimitiveType primitiveType)
        {
            if (_hasBegun)
            {
                throw new InvalidOperationException("End must be called before Begin can be called again.");
            }

            switch (primitiveType)
            {
                case PrimitiveType.LineList: _verticesPerPrimitive = 2; break;
                case PrimitiveType.TriangleList: _verticesPerPrimitive = 3; break;
                default: throw new NotSupportedException("PrimitiveBatch draws only LineList and TriangleList.");
            }
            _primitiveType = primitiveType;

            // Top is 0 and bottom is the viewport height, so Y grows downward in pixels.
            Viewport viewport = _graphicsDevice.Viewport;
            _basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, viewport.Width, viewport.Height, 0, 0, 1);
            _basicEffect.CurrentTechnique.Passes[0].Apply();

            _hasBegun = true;
        }

        public void AddVertex(Vector2 vertex, Color color)
        {
            if (!_hasBegun)
            {
                throw new InvalidOperationException("Begin must be called before AddVertex can be called.");
            }

            if (_vertexCount == BUFFER_SIZE)
            {
                Flush();
            }

            _vertices[_vertexCount].Position = new Vector3(vertex, 0);
            _vertices[_vertexCount].Color = color;
            _vertexCount++;
        }

        public void End()
        {
            if (!_hasBegun)
            {
                throw new InvalidOperationException("Begin must be called before End can be called.");
            }

            Flush();
            _hasBegun = false;
        }

        private void Flush()
        {
            int primitiveCount = _vertexCount / _verticesPerPrimitive;
            if (primitiveCount > 0)
            {
                _graphicsDevice.DrawUserPrimitives(_primitiveType, _vertices, 0, primitiveCount);
            }
            _vertexCount = 0;
        }
    }
}
