/*
 * Base for meshes. A subclass adds vertices and 16-bit indices with AddVertex and AddIndex, then
 * calls InitializePrimitive, which copies both lists into GPU buffers and creates the BasicEffect.
 * Draw binds those buffers and issues one indexed triangle-list draw per effect pass. Dispose
 * releases the buffers and the effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    public abstract class Primitive : IDisposable
    {
        /// <summary>
        /// Draw reads vertices.Count and indices.Count on every call. Adding to these public lists
        /// after InitializePrimitive makes those counts disagree with the uploaded buffers.
        /// </summary>
        public List<VertexPositionNormalTexture> vertices = new List<VertexPositionNormalTexture>();
        public List<ushort> indices = new List<ushort>();
        VertexBuffer vertexBuffer;
        IndexBuffer indexBuffer;

        public BasicEffect basicEffect;

        protected void AddVertex(Vector3 position, Vector3 normal, Vector2 textureCoord)
        {
            vertices.Add(new VertexPositionNormalTexture(position, normal, textureCoord));
        }

        protected void AddIndex(int index)
        {
            // Values above 65535 cannot fit in the sixteen-bit index buffer, so they throw before
            // anything is added.
            if (index > ushort.MaxValue)
                throw new ArgumentOutOfRangeException("index");
            indices.Add((ushort)index);
        }

        /// <summary>
        /// This is the index the next AddVertex will receive, so a subclass can reference a face's
        /// vertices before adding them.
        /// </summary>
        protected int CurrentVertex
        { get { return vertices.Count; } }

        public void InitializePrimitive(GraphicsDevice device)
        {

            vertexBuffer = new VertexBuffer(device, typeof(VertexPositionNormalTexture), vertices.Count, BufferUsage.None);
            indexBuffer = new IndexBuffer(device, IndexElementSize.SixteenBits, indices.Count, BufferUsage.None);

            indexBuffer.SetData(indices.ToArray());
            vertexBuffer.SetData(vertices.ToArray());

            basicEffect = new BasicEffect(device);
            // This sets the shared device state, so culling stays off for everything drawn
            // afterwards as well.
            device.RasterizerState = RasterizerState.CullNone;
        }

        public void Draw(Camera camera)
        {
            // The device comes from the effect, so calling Draw before InitializePrimitive fails,
            // because basicEffect is still null.
            var device = basicEffect.GraphicsDevice;
            device.SetVertexBuffer(vertexBuffer);
            device.Indices = indexBuffer;

            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // Every three indices make one triangle: a plane's 6 indices draw 2 triangles and
                // a cube's 36 draw 12.
                device.DrawIndexedPrimitives(Microsoft.Xna.Framework.Graphics.PrimitiveType.TriangleList, 0, 0, vertices.Count, 0, indices.Count / 3);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Resources are freed only on the true path taken from Dispose(). The null checks
            // cover a primitive that never reached InitializePrimitive.
            if (disposing)
            {
                if (vertexBuffer != null) vertexBuffer.Dispose();
                if (indexBuffer != null) indexBuffer.Dispose();
                if (basicEffect != null) basicEffect.Dispose();
            }
        }

        #endregion
    }
}
