/*
 * Builds one square of side Size facing +Z and centred on Position, as 4 vertices and 6 indices
 * uploaded through InitializePrimitive. Offset is only stored here; SovietRain adds it into each
 * plane's world transform when drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    class PlanePrimitive : Primitive
    {
        public float Size
        {
            get;
            set;
        }
        public Vector3 Position
        {
            get;
            set;
        }
        public Vector3 Rotation
        {
            get;
            set;
        }
        public Vector3 Offset
        {
            get;
            set;
        }
        public PlanePrimitive(GraphicsDevice device, float size, Vector3 position, Vector3 offset)
            : base()
        {
            Size = size;
            Position = position;
            Rotation = new Vector3(0, 0, 0);
            Offset = offset;
            // There is only one normal, so the loop produces one quad. As in the cube, (0,0,1)
            // gives side1 (0,1,0) and side2 (-1,0,0).
            Vector3[] quadColl = { new Vector3(0, 0, 1)
                               };
            foreach (Vector3 normal in quadColl)
            {
                Vector3 side1 = new Vector3(normal.Y, normal.Z, normal.X);
                Vector3 side2 = Vector3.Cross(normal, side1);

                AddIndex(CurrentVertex + 0);
                AddIndex(CurrentVertex + 1);
                AddIndex(CurrentVertex + 2);
                AddIndex(CurrentVertex + 0);
                AddIndex(CurrentVertex + 2);
                AddIndex(CurrentVertex + 3);

                // Corners start from Vector3.Zero rather than the normal, so the square lies in
                // the plane through position. With size 1 at the origin, this first corner is
                // (0.5,-0.5,0). Each texture coordinate is one minus the cube face's, which turns
                // the image by 180 degrees.
                AddVertex((Vector3.Zero - side1 - side2) * size / 2.0f + position, normal, new Vector2(1, 1));
                AddVertex((Vector3.Zero - side1 + side2) * size / 2.0f + position, normal, new Vector2(0, 1));
                AddVertex((Vector3.Zero + side1 + side2) * size / 2.0f + position, normal, new Vector2(0, 0));
                AddVertex((Vector3.Zero + side1 - side2) * size / 2.0f + position, normal, new Vector2(1, 0));
            }


            // The buffers are built once here, so a later change to Position reaches the screen
            // only through a world matrix.
            InitializePrimitive(device);
        }
    }
}
