/*
 * Renders lightning-style flows between one shared start point and end point. The effect owns a
 * list of ElectricFlow objects. AddFlow creates each flow with the effect's colour, sprite regions
 * and current endpoints, and the point setters push new endpoints into every existing flow. Update
 * and Draw forward to each flow in list order. Draw wraps all flows in a single SpriteBatch
 * Begin/End pair using the camera's game matrix, and hands each flow the same vertex array.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class ElectricEffect : GraphicEffect
    {
        private Texture2D _spriteSheet;
        private Dictionary<string, Rectangle> _spriteMap;
        private List<Texture2D> _textures = new List<Texture2D>();
        private Rectangle _electricPointRect;
        private Rectangle _endPointRect;
        private Vector2 _startPoint = Vector2.Zero;
        private Vector2 _endPoint = Vector2.Zero;
        public Vector2 StartPoint { get { return _startPoint; } }
        public List<ElectricFlow> _flows = new List<ElectricFlow>();
        public float _speedFactor = 1.0f;
        /// <summary>
        /// Read only in AddFlow, so changing it affects flows added afterwards, not those already
        /// in _flows.
        /// </summary>
        public ElectricEffectType _effectType = ElectricEffectType.CatmullRom;
        private Color _drawColor = Color.White;
        private bool _allowEffectColorRandom = true;
        private VertexPositionColor[] _points;
        private bool _drawLines = false;
        private bool _drawSprites = true;
        private bool _drawEndPoints = true;

        public ElectricEffect(GraphicsDevice graphicsDevice, SpriteBatch spriteBatch,
            Color drawColor, bool allowEffectColorRandom, Texture2D spriteSheet, Dictionary<string, Rectangle> spriteMap,
            bool drawLines, bool drawSprites, bool drawEndPoints)
            : base(graphicsDevice, spriteBatch)
        {
            _drawColor = drawColor;
            _allowEffectColorRandom = allowEffectColorRandom;
            _spriteSheet = spriteSheet;
            _spriteMap = spriteMap;
            // Both sprite-map keys must be present; the Dictionary indexer throws
            // KeyNotFoundException otherwise, so a sprite map lacking either entry fails here in
            // the constructor.
            _electricPointRect = _spriteMap["electric_point"];
            _endPointRect = _spriteMap["plasma_endpoint"];
            _drawLines = drawLines;
            _drawSprites = drawSprites;
            _drawEndPoints = drawEndPoints;

            // One 300-entry vertex array is allocated here, every entry starting at the origin in
            // white, and this same array is passed to each flow's Draw.
            _points = new VertexPositionColor[300];
            for (int i = 0; i < 300; i++)
            {
                _points[i] = new VertexPositionColor();
                _points[i].Position = Vector3.Zero;
                _points[i].Color = Color.White;
            }
        }

        public override void Update(GameTime gameTime)
        {
            foreach (ElectricFlow electricFlow in _flows)
            {
                electricFlow.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime, float endpointScale, 
            int endPointOffset, float alpha, BlendState blendState)
        {
            // The Begin/End pair surrounds the whole loop, so every flow draws into one batch with
            // the caller's blend state and the camera transform.
            _spriteBatch.Begin(SpriteSortMode.Deferred, blendState, null, null, null, null, _camera.GetGameMatrix(Vector2.One));
            for (int flowIndex = 0; flowIndex < _flows.Count; flowIndex++)
            {
                _flows[flowIndex].Draw(gameTime, endpointScale, endPointOffset, alpha, _drawLines, _drawSprites, _drawEndPoints, _points);
            }
            _spriteBatch.End();
        }

        /// <summary>
        /// Keeps the stored end point and resets every flow's nodes; calling SetStartPoint then
        /// SetEndPoint resets the nodes twice, whereas SetStartEndPoints does it once.
        /// </summary>
        public void SetStartPoint(Vector2 startPoint)
        {
            _startPoint = startPoint;

            foreach (ElectricFlow flow in _flows)
            {
                flow.ResetNodes(_startPoint, _endPoint);
            }
        }

        public void SetEndPoint(Vector2 endPoint)
        {
            _endPoint = endPoint;

            foreach (ElectricFlow flow in _flows)
            {
                flow.ResetNodes(_startPoint, _endPoint);
            }
        }

        public void SetStartEndPoints(Vector2 startPoint, Vector2 endPoint)
        {
            _startPoint = startPoint;
            _endPoint = endPoint;

            foreach (ElectricFlow flow in _flows)
            {
                flow.ResetNodes(_startPoint, _endPoint);
            }
        }

        /// <summary>
        /// The new flow gets the endpoints current at this moment; a flow added before any setter
        /// is called starts with both ends at Vector2.Zero until a setter resets it.
        /// </summary>
        public void AddFlow(int textureLifeSpan, int textureDensityInFlow,
            float nodeInterval, float maxNodeRadius, float nodeSpeedFactor)
        {
            ElectricFlow flow = new ElectricFlow(_graphicsDevice, _spriteBatch, 
                _drawColor, _allowEffectColorRandom, _effectType, _spriteSheet, _electricPointRect, _endPointRect,
                textureDensityInFlow, nodeInterval, maxNodeRadius, nodeSpeedFactor);
            flow.ResetNodes(_startPoint, _endPoint);
            _flows.Add(flow);
        }
    }
}
