/*
 * Builds a cube mesh with edge Size centred on Position. For each of six face normals it adds two
 * triangles and four corners, giving 24 vertices and 36 indices, and then uploads them through
 * InitializePrimitive. The geometry is baked at construction, so setting Size, Position or
 * Rotation afterwards moves no vertex.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    class CubePrimitive : Primitive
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
        public CubePrimitive(GraphicsDevice device, float size, Vector3 position)
            : base()
        {
            Size = size;
            Position = position;
            Rotation = new Vector3(0, 0, 0);
            Vector3[] quadColl = { new Vector3(0, 0, 1),
                                 new Vector3(0, 0, -1),
                                 new Vector3(0, 1, 0),
                                 new Vector3(0, -1, 0),
                                 new Vector3(-1, 0, 0),
                                 new Vector3(1, 0, 0),
                               };
            foreach (Vector3 normal in quadColl)
            {
                // Rotating the normal's components gives a perpendicular axis. For (0,0,1), side1
                // is (0,1,0) and side2 = cross(normal, side1) is (-1,0,0).
                Vector3 side1 = new Vector3(normal.Y, normal.Z, normal.X);
                Vector3 side2 = Vector3.Cross(normal, side1);

                // Indices are added before this face's vertices, so CurrentVertex is the first of
                // its four. Face k uses vertices 4k to 4k+3, as triangles (0,1,2) and (0,2,3).
                AddIndex(CurrentVertex + 0);
                AddIndex(CurrentVertex + 1);
                AddIndex(CurrentVertex + 2);
                AddIndex(CurrentVertex + 0);
                AddIndex(CurrentVertex + 2);
                AddIndex(CurrentVertex + 3);

                // Each corner is normal ± side1 ± side2, scaled by half the size and moved to the
                // centre. With size 2 at the origin, the first +Z corner is (1,-1,1).
                AddVertex((normal - side1 - side2) * size / 2.0f + position, normal, new Vector2(0, 0));
                AddVertex((normal - side1 + side2) * size / 2.0f + position, normal, new Vector2(1, 0));
                AddVertex((normal + side1 + side2) * size / 2.0f + position, normal, new Vector2(1, 1));
                AddVertex((normal + side1 - side2) * size / 2.0f + position, normal, new Vector2(0, 1));
            }

            // This must follow every Add call, because the GPU buffers are sized from the list
            // counts at this moment.
            InitializePrimitive(device);
        }
    }
}
