using Microsoft.Xna.Framework;

namespace Renlevan
{
    /// <summary>
    /// One square of the MatoGrid. The grid owns every square for its whole life, and the snake
    /// and the fruits hold references to the squares they reserve. Fields are public so callers
    /// can write parts of them in place, e.g. TextureScale.X.
    /// </summary>
    public class MatoObject
    {
        public MatoObjectType ObjectType = MatoObjectType.Empty;
        public Point GridPosition;
        // Centre of the square in native (game) coordinates
        public Vector2 DrawPosition;

        // The side the snake entered from and the side it leaves by
        public Direction DirectionIn = Direction.None;
        public Direction DirectionOut = Direction.None;

        // Drawing data: the rectangle in the level sprite sheet, drawn centred on DrawPosition
        public Rectangle SourceRectangle = Rectangle.Empty;
        public float TextureRotation = 0f;
        public Vector2 TextureScale = Vector2.One;
        public float Alpha = 1f;
        public Color ObjectColor = Color.White;
        // Multiplies the level's shadow offset, so a fruit that jumps casts its shadow further
        public float ShadowHeight = 1f;

        public FruitObject AttachedFruitObject;

        public MatoObject(int x, int y)
        {
            GridPosition = new Point(x, y);
        }

        /// <summary>
        /// Puts the square back to its empty state; the grid position and draw position stay.
        /// </summary>
        internal void Clear()
        {
            ObjectType = MatoObjectType.Empty;
            DirectionIn = Direction.None;
            DirectionOut = Direction.None;
            SourceRectangle = Rectangle.Empty;
            TextureRotation = 0f;
            TextureScale = Vector2.One;
            Alpha = 1f;
            ShadowHeight = 1f;
            AttachedFruitObject = null;
        }
    }
}
