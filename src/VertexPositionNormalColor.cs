/*
 * Describes a vertex with a position, a colour and a normal, together with the byte layout a
 * vertex declaration needs for it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    public struct VertexPositionNormalColor
    {
        public Vector3 Position;
        public Color Color;
        public Vector3 Normal;

        public VertexPositionNormalColor(Vector3 position, Color color, Vector3 normal)
        {
            this.Position = position;
            this.Color = color;
            this.Normal = normal;
        }

        /// <summary>
        /// 7 × 4 = 28 bytes: three floats of position at offset 0, the four-byte packed colour at
        /// 12, and three floats of normal at 16. The field order above matches these offsets.
        /// </summary>
        public static int SizeInBytes = 7 * sizeof(float);
        public static VertexElement[] VertexElements = new VertexElement[]
          {
              new VertexElement( 0, VertexElementFormat.Vector3, VertexElementUsage.Position, 0 ),
              new VertexElement( sizeof(float) * 3, VertexElementFormat.Color, VertexElementUsage.Color, 0 ),
              new VertexElement( sizeof(float) * 4, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0 ),
          };
    }
}
