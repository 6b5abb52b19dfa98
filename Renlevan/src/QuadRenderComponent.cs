/*
 * Draws an axis-aligned textured quad between two corner points, reusing one four-vertex array and
 * a six-index list of two triangles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renlevan
{
    public class QuadRenderComponent
    {
        VertexPositionTexture[] verts;
        short[]                 ib;

        public QuadRenderComponent()
        {
            verts = new VertexPositionTexture[4]
            {
                new VertexPositionTexture( new Vector3(0,0,0), new Vector2(1,1)),
                new VertexPositionTexture( new Vector3(0,0,0), new Vector2(0,1)),
                new VertexPositionTexture( new Vector3(0,0,0), new Vector2(0,0)),
                new VertexPositionTexture( new Vector3(0,0,0), new Vector2(1,0))
            };

            ib = new short[6]{0, 1, 2, 2, 3, 0};
        }

        public void Render(GraphicsDevice graphics, Vector2 v1, Vector2 v2)
        {
            // v1 and v2 are opposite corners: v1 gets texture coordinate (0,1) and v2 gets (1,0).
            // For example, v1=(0,0) and v2=(10,5) place vertices at (10,0), (0,0), (0,5) and
            // (10,5). Z stays 0, and the positions are overwritten on every call.
            verts[0].Position.X = v2.X;
            verts[0].Position.Y = v1.Y;

            verts[1].Position.X = v1.X;
            verts[1].Position.Y = v1.Y;

            verts[2].Position.X = v1.X;
            verts[2].Position.Y = v2.Y;

            verts[3].Position.X = v2.X;
            verts[3].Position.Y = v2.Y;

            // Draws 2 triangles from the 4 vertices, using whatever effect and state are current
            // on the device.
            graphics.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, verts, 0, 4, ib, 0, 2);
        }
    }
}
