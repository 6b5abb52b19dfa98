/*
 * Animates and draws a jittering electric arc between two points. ResetNodes lays a chain of
 * ElectricNode objects along the straight line from start to end. Both ends get zero radius and
 * speed factors, and interior factors peak mid-chain. Update advances every node and can flicker
 * the tint. Draw samples the node positions into a caller-supplied vertex array using straight
 * lines, quadratic Bezier pieces or Catmull-Rom splines, then renders that array as a line strip,
 * as point sprites and as a rotated end sprite; it shows nothing until ResetNodes has built the
 * chain.
 */
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using PlatformSupport;
using System;
using System.Collections.Generic;

namespace Renlevan
{
    public class ElectricFlow
    {
        /// <summary>
        /// Chain from start (index 0) to end (last index); for a positive node interval ResetNodes
        /// leaves at least two nodes here, which the curve generators index without checking.
        /// </summary>
        List<ElectricNode> _nodes = new List<ElectricNode>();
        Vector2 _electricPointOrigin = Vector2.Zero;
        Vector2 _electricPointPosition = Vector2.Zero;

        Color _lineColor = Color.White;
        /// <summary>
        /// _baseColor stays fixed; _spriteColor is the per-frame tint that Update derives from it
        /// and that Draw uses for both vertices and sprites.
        /// </summary>
        Color _baseColor = Color.White;
        Color _spriteColor = Color.White;

        GraphicsDevice _graphicsDevice;
        SpriteBatch _spriteBatch;
        bool _allowEffectColorRandom = true;

        ElectricEffectType _effectType = ElectricEffectType.CatmullRom;

        Texture2D _spriteSheet;
        Rectangle _electricPointRect, _endPointRect;
        Vector2 _endPointOrigin;
        float _currentAngle;


        /// <summary>
        /// Vertices generated per node-to-node span; the array passed to Draw must hold at least
        /// (nodes - 1) * this many entries, plus any end-point offset.
        /// </summary>
        int _textureDensity;
        float _nodeInterval;
        float _maxNodeRadius;
        float _nodeSpeedFactor;

        BasicEffect _basicEffect;

        static Random random = new Random();
        Random _random;
        Camera2D _camera;

        public ElectricFlow(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch, Color baseColor, bool allowEffectColorRandom, ElectricEffectType effectType, Texture2D spriteSheet, Rectangle electricPointRect, Rectangle endPointRect, int textureDensity, float nodeInterval, float maxNodeRadius, float nodeSpeedFactor)
        {
            _random = new Random();
            _graphicsDevice = graphicsDevice;
            _spriteBatch = spriteBatch;

            _baseColor = baseColor;
            _spriteColor = baseColor;
            _lineColor = baseColor;
            _allowEffectColorRandom = allowEffectColorRandom;

            _spriteSheet = spriteSheet;
            _endPointRect = endPointRect;
            _endPointOrigin = new Vector2(_endPointRect.Width * 0.5f, _endPointRect.Height * 0.5f);
            _electricPointRect = electricPointRect;
            _electricPointOrigin = new Vector2(_electricPointRect.Width * 0.5f, _electricPointRect.Height * 0.5f);

            _effectType = effectType;

            _textureDensity = textureDensity;
            _nodeInterval = nodeInterval;
            _maxNodeRadius = maxNodeRadius;
            _nodeSpeedFactor = nodeSpeedFactor;

            _basicEffect = new BasicEffect(_graphicsDevice);
            // Maps the viewport's pixel size as it is at construction onto clip space with the
            // origin top-left and y pointing down.
            _basicEffect.Projection = Matrix.CreateOrthographicOffCenter(0, _graphicsDevice.Viewport.Width, _graphicsDevice.Viewport.Height, 0, 0, 1);

            // A direct cast, so it throws InvalidCastException if the global camera is not a
            // Camera2D.
            _camera = (Camera2D)GlobalData.Camera;
        }

        public void Update(GameTime gameTime)
        {
            if (_allowEffectColorRandom)
            {
                // Next(0, 160) yields 0 to 159, added equally to all three channels and clamped,
                // e.g. base (100, 200, 255) plus 80 gives (180, 255, 255); alpha keeps the base
                // value.
                int randNum = _random.Next(0, 160);
                _spriteColor.R = (byte)Math.Min(255, _baseColor.R + randNum);
                _spriteColor.G = (byte)Math.Min(255, _baseColor.G + randNum);
                _spriteColor.B = (byte)Math.Min(255, _baseColor.B + randNum);
            }

            for (int i = 0; i < _nodes.Count; i++)
            {
                _nodes[i].Update(gameTime);
            }
        }

        public void Draw(GameTime gameTime, float endpointScale, int endPointOffset, float alpha, bool drawLines, bool drawSprites, bool drawEndPoints, VertexPositionColor[] points)
        {
            if (_nodes.Count < 1)
            {
                return;
            }

            // Each generator returns (nodes - 1) * _textureDensity; count stays 0 if the effect
            // type matches no case.
            int count = 0;

            switch (_effectType)
            {
                case ElectricEffectType.Line:
                    // Multiplying a Color by alpha scales all four channels, so vertices and
                    // sprites fade together.
                    count = GetLinePoints(_nodes, _textureDensity, _spriteColor * alpha, points);
                    break;

                case ElectricEffectType.Bezier:
                    count = GetBezierCurvePoints(_nodes, _textureDensity, _spriteColor * alpha, points);
                    break;

                case ElectricEffectType.CatmullRom:
                    count = GetCatmullRomCurvePoints(_nodes, _textureDensity, _spriteColor * alpha, points);
                    break;
            }

            if (drawLines)
            {
                // The view is refreshed from the camera on every draw, while the projection keeps
                // the value set in the constructor.
                _basicEffect.View = _camera.GetGameMatrix(Vector2.One);
                _basicEffect.CurrentTechnique.Passes[0].Apply();
                _basicEffect.VertexColorEnabled = true;
                // A strip of n vertices has n - 1 segments, e.g. 3 nodes at density 4 give 8
                // vertices and 7 lines.
                _graphicsDevice.DrawUserPrimitives(PrimitiveType.LineStrip, points, 0, count - 1);
            }

            if (drawSprites)
            {
                // The sprite run is count + endPointOffset long, so the caller's array must hold
                // that many entries; an offset of 0 puts one sprite on each generated vertex.
                for (int i = 0; i < count + endPointOffset; i++)
                {
                    _electricPointPosition.X = points[i].Position.X;
                    _electricPointPosition.Y = points[i].Position.Y;

                    _spriteBatch.Draw(_spriteSheet, _electricPointPosition, _electricPointRect, _spriteColor * alpha, 0, _electricPointOrigin, 1.0f, SpriteEffects.None, 0);
                }
            }

            if (drawEndPoints && endpointScale != 0)
            {
                // With an offset of 1 this index is count - 1, the last generated vertex, which
                // lies short of the final node because t never reaches 1.
                _electricPointPosition.X = points[count + (endPointOffset - 2)].Position.X;
                _electricPointPosition.Y = points[count + (endPointOffset - 2)].Position.Y;
                // Scale is multiplied by alpha as well, so fading also shrinks the end sprite.
                _spriteBatch.Draw(_spriteSheet, _electricPointPosition, _endPointRect, _spriteColor * alpha, _currentAngle, _endPointOrigin, endpointScale * alpha, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Each span from node i to node i + 1 yields segments vertices at t = 0, 1/segments, up to
        /// (segments - 1)/segments, so the final node's own position is never written; segments 4
        /// gives t = 0, 0.25, 0.5, 0.75.
        /// </summary>
        int GetLinePoints(List<ElectricNode> nodes, int segments, Color color, VertexPositionColor[] vertices)
        {
            int num = (nodes.Count - 1) * segments;

            for (int i = 0; i < nodes.Count - 1; i++)
            {
                float t = 0;
                for (int j = 0; j < segments; j++)
                {
                    float x = (nodes[i + 1].Position.X * t) + (nodes[i].Position.X * (1 - t));
                    float y = (nodes[i + 1].Position.Y * t) + (nodes[i].Position.Y * (1 - t));

                    int index = (i * segments) + j;
                    vertices[index].Position.X = x;
                    vertices[index].Position.Y = y;
                    vertices[index].Color.R = color.R;
                    vertices[index].Color.G = color.G;
                    vertices[index].Color.B = color.B;
                    vertices[index].Color.A = color.A;

                    t += 1.0f / segments;
                }
            }
            return num;
        }

        /// <summary>
        /// Per span, node i is the start, node i + 1 the control point and node i + 2, clamped to
        /// the last node, the end; vertices go to index i * segments + j.
        /// </summary>
        int GetBezierCurvePoints(List<ElectricNode> nodes, int segments, Color color, VertexPositionColor[] vertices)
        {
            // Clamped to the final node as in the loop below, since a flow may have only two nodes.
            Vector2 nextP = nodes[Math.Min(2, nodes.Count - 1)].Position;
            // Needs at least two nodes; these first values are replaced on the first loop pass.
            Vector2 curP = nodes[1].Position;
            Vector2 lastP = nodes[0].Position;

            int num = (nodes.Count - 1) * segments;

            for (int i = 0; i < nodes.Count - 1; i++)
            {
                int index = (i + 2) >= nodes.Count ? nodes.Count - 1 : i + 2;
                nextP = nodes[index].Position;
                curP = nodes[i + 1].Position;
                lastP = nodes[i].Position;

                float t = 0;

                for (int j = 0; j < segments; j++)
                {
                    float x = (float)Math.Pow(1 - t, 2) * lastP.X + 2 * (1 - t) * t * curP.X + t * t * nextP.X;
                    float y = (float)Math.Pow(1 - t, 2) * lastP.Y + 2 * (1 - t) * t * curP.Y + t * t * nextP.Y;

                    int v_index = (i * segments) + j;
                    vertices[v_index].Position.X = x;
                    vertices[v_index].Position.Y = y;
                    vertices[v_index].Color.R = color.R;
                    vertices[v_index].Color.G = color.G;
                    vertices[v_index].Color.B = color.B;
                    vertices[v_index].Color.A = color.A;

                    // Half steps mean each span samples only t from 0 up to 0.5 - 0.5/segments of
                    // its quadratic, and the next span restarts exactly at node i + 1.
                    t += 0.5f / segments;
                }
            }
            return num;
        }

        /// <summary>
        /// Pass i draws the span from node i - 2 to node i - 1, with nodes i - 3 and i as outer
        /// control points; the loop runs Count - 1 times and fills exactly (Count - 1) * segments
        /// vertices.
        /// </summary>
        int GetCatmullRomCurvePoints(List<ElectricNode> nodes, int segments, Color color, VertexPositionColor[] vertices)
        {
            // The first node stands in as the leading control point until i reaches 3, so for
            // three nodes the first span uses (n0, n0, n1, n2).
            Vector2 nextP = nodes[0].Position;
            Vector2 lastP = nodes[0].Position;
            Vector2 last2P = nodes[0].Position;
            Vector2 last3P = nodes[0].Position;

            int num = (nodes.Count - 1) * segments;

            for (int i = 2; i < nodes.Count + 1; i++)
            {
                // At i == Count the last node doubles as the trailing control point, giving (n0,
                // n1, n2, n2) for the second span of three nodes.
                int index = (i >= nodes.Count) ? nodes.Count - 1 : i;
                nextP = nodes[index].Position;
                if (i >= 1)
                {
                    index = ((i - 1) >= nodes.Count) ? nodes.Count - 1 : i - 1;
                    lastP = nodes[index].Position;
                }
                if (i >= 2)
                {
                    index = ((i - 2) >= nodes.Count) ? nodes.Count - 1 : i - 2;
                    last2P = nodes[index].Position;
                }
                if (i >= 3)
                {
                    index = ((i - 3) >= nodes.Count) ? nodes.Count - 1 : i - 3;
                    last3P = nodes[index].Position;
                }

                float t = 0;

                Vector2 vv;
                for (int j = 0; j < segments; j++)
                {
                    // Vector2.CatmullRom interpolates between its second and third arguments,
                    // starting at last2P when t is 0.
                    vv = Vector2.CatmullRom(last3P, last2P, lastP, nextP, t);
                    int v_index = ((i - 2) * segments) + j;
                    vertices[v_index].Position.X = vv.X;
                    vertices[v_index].Position.Y = vv.Y;
                    vertices[v_index].Color.R = color.R;
                    vertices[v_index].Color.G = color.G;
                    vertices[v_index].Color.B = color.B;
                    vertices[v_index].Color.A = color.A;

                    t += 1.0f / segments;
                }
            }
            return num;
        }

        public void ResetNodes(Vector2 startPoint, Vector2 endPoint)
        {
            float dist = Vector2.Distance(startPoint, endPoint);

            Vector2 diff = endPoint - startPoint;
            // Atan2(x, -y) measures from screen-up (0, -1): straight up gives 0 and straight right
            // gives pi/2, which is the angle CreateRotationZ needs to turn the upward offset below
            // toward endPoint.
            float rotation = (float)Math.Atan2(diff.X, -diff.Y);

            _currentAngle = rotation;

            // Two plus the whole intervals fitting after half an interval is removed, e.g.
            // distance 100 and interval 30 give 2 + (int)(85 / 30) = 4 nodes at 0, 30, 60 and 100;
            // distances under half an interval still give 2 because the cast truncates toward
            // zero.
            int num_node = 2 + (int)((dist - (_nodeInterval / 2.0f)) / _nodeInterval);
            int change = num_node - _nodes.Count;

            if (change < 0)
            {
                // Removes Count - num_node entries from index num_node - 1, keeping the old last
                // entry; shrinking 6 nodes to 4 removes indices 3 and 4, and every survivor is
                // given new parameters below.
                _nodes.RemoveRange(num_node - 1, _nodes.Count - num_node);
            }
            else if (change > 0)
            {
                for (int i = 0; i < change; i++)
                {
                    _nodes.Add(new ElectricNode());
                }
            }

            _nodes[0].SetParams(startPoint, 0, 0);

            Vector2 baseNodePos = Vector2.Zero;
            for (int i = 1; i < num_node - 1; i++)
            {
                // The offset grows one interval per node along screen-up, then is rotated onto the
                // start-to-end direction and added to startPoint.
                baseNodePos.Y = baseNodePos.Y - _nodeInterval;
                Vector2 nodePos = new Vector2(startPoint.X + Vector2.Transform(baseNodePos, Matrix.CreateRotationZ(rotation)).X, startPoint.Y + Vector2.Transform(baseNodePos, Matrix.CreateRotationZ(rotation)).Y);

                // A tent profile peaking mid-chain: with 5 nodes the middle is 2, so nodes 1, 2
                // and 3 get 1, 2 and 1 times _maxNodeRadius.
                float radiusFactor = ((num_node - 1) / 2.0f - Math.Abs(i - (num_node - 1) / 2.0f)) * _maxNodeRadius;

                _nodes[i].SetParams(nodePos, radiusFactor, _nodeSpeedFactor);
            }
            _nodes[num_node - 1].SetParams(endPoint, 0, 0);
        }
    }
}
