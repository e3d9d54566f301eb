/*
 * Shows 200 textured unit planes. Each starts at the same baked position and gets a random Offset:
 * x in [-7, 7), y up to 50 above Viewport.Y, and z in [-0.5, 0.5). Update lowers every plane's
 * Position by 0.01 on Y and spins it around Y by the frame time. Draw sets additive, depth-read,
 * no-cull state and builds each world matrix from that spin, Position.Y and Offset.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    class SovietRain : Scene
    {
        GraphicsDevice device;
        List<PlanePrimitive> planes;
        int previous = 0;
        Texture2D texture;
        int effect = 1;

        public SovietRain(GraphicsDevice device, Texture2D texture)
        {
            this.device = device;
            planes = new List<PlanePrimitive>();
            Random random = new Random();
            this.texture = texture;
            for (int i = 0; i < 200; i++)
            {
                planes.Add(new PlanePrimitive(device, 1f, new Vector3(0, device.Viewport.Y + 2.4f, 0), new Vector3(((float)random.NextDouble() * 14) - 7.0f, ((float)random.NextDouble() * 50.0f) + device.Viewport.Y, (float)random.NextDouble() - 0.5f)));
            }
        }

        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < planes.Count; i++)
            {
                // One unit spread over 100 updates means each plane falls one world unit every 100
                // updates, whatever the frame rate.
                Matrix translation = Matrix.CreateTranslation(-Vector3.UnitY / 100);
                planes[i].Position = Vector3.Transform(planes[i].Position, translation);
                // Milliseconds is the whole-millisecond part of the elapsed time, so a 16.67 ms
                // frame adds 0.016 radians of yaw.
                planes[i].Rotation = new Vector3(planes[i].Rotation.X, planes[i].Rotation.Y + (gameTime.ElapsedGameTime.Milliseconds / 1000.0f), planes[i].Rotation.Z);
            }
        }

        public void Draw(GameTime gameTime, Camera camera)
        {
            // These device states are set once for all planes and stay in force after this call.
            // Additive blending brightens overlaps, and read-only depth keeps the planes from
            // hiding one another by draw order.
            device.BlendState = BlendState.Additive;
            device.DepthStencilState = DepthStencilState.DepthRead;
            device.RasterizerState = RasterizerState.CullNone;

            int index = 0;

            foreach (var plane in planes)
            {
                // Rotation is applied first, about the model origin, and translation second. Only
                // Position's Y is used, while X and Z come from Offset, and index tracks the
                // foreach, so planes[index] is the current plane.
                plane.basicEffect.World = Matrix.CreateFromYawPitchRoll(plane.Rotation.Y,0,0)*
                    Matrix.CreateTranslation(new Vector3(planes[index].Offset.X,
                       planes[index].Position.Y + planes[index].Offset.Y,
                       planes[index].Offset.Z));
                plane.basicEffect.Projection = camera.projectionMatrix;
                plane.basicEffect.View = camera.viewMatrix;
                plane.basicEffect.TextureEnabled = true;
                plane.basicEffect.Texture = texture;
                index++;
                plane.Draw(camera);
            }
        }
    }
}
