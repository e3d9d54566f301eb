/*
 * Animates one textured plane drifting along X and a row of star planes that appear on a timer and
 * bob up and down. Update moves everything and counts milliseconds to decide when to spawn a star.
 * Draw builds each world matrix from those positions, drawing the plane with alpha blending and
 * the stars additively.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    class Leniiin : Scene
    {
        GraphicsDevice device;
        PlanePrimitive plane;
        List<PlanePrimitive> stars;
        /// <summary>
        /// Milliseconds since the last star spawned; reset to zero on each spawn, so any time
        /// beyond 50 ms is dropped.
        /// </summary>
        int previous = 0;
        int effect = 1;
        Texture2D texture, tahti;
        /// <summary>
        /// Where the next star goes; it steps one unit along X after each spawn, so stars line up
        /// at -21, -20, -19 and so on.
        /// </summary>
        Vector3 previousStarPos = new Vector3(-21, 0, 0);
        public Leniiin(GraphicsDevice device, Texture2D texture, Texture2D tahti)
        {
            this.device = device;
            plane = new PlanePrimitive(device, 1, new Vector3(0, 0, 9), new Vector3(-3, 0, 0));
            stars = new List<PlanePrimitive>();
            this.texture = texture;
            this.tahti = tahti;
        }

        public void Update(GameTime gameTime)
        {
            // The check runs before this call's time is added: with 16 ms frames, previous reads
            // 64 on the fifth call after a reset, so a star appears every fifth update.
            if (previous >= 50)
            {
                stars.Add(new PlanePrimitive(device, 1, new Vector3(0, 0, -2), previousStarPos));
                previousStarPos = Vector3.Transform(previousStarPos, Matrix.CreateTranslation(Vector3.UnitX));
                previous = 0;
            }
            Matrix mat = Matrix.CreateTranslation(Vector3.UnitX/30);
            plane.Position = Vector3.Transform(plane.Position, mat);
            for (int i = 0; i < stars.Count; i++)
            {
                // The sign alternates with index, so even stars rise and odd stars sink by the
                // same step; a 16 ms frame gives sin(0.016), about 0.016 units.
                stars[i].Position = Vector3.Transform(stars[i].Position, Matrix.CreateTranslation(new Vector3(0, (float)Math.Sin(gameTime.ElapsedGameTime.TotalSeconds) * (float)Math.Pow(-1, i), 0)));
            }
            previous += gameTime.ElapsedGameTime.Milliseconds;
        }

        public void Draw(GameTime gameTime, Camera camera)
        {
            device.BlendState = BlendState.AlphaBlend;
            device.DepthStencilState = DepthStencilState.DepthRead;
            device.RasterizerState = RasterizerState.CullNone;
            // Only Position.X is used, so sideways drift is the only movement the plane shows.
            plane.basicEffect.World = Matrix.CreateTranslation(new Vector3(plane.Position.X + plane.Offset.X, plane.Offset.Y, plane.Offset.Z));
            plane.basicEffect.Projection = camera.projectionMatrix;
            plane.basicEffect.View = camera.viewMatrix;
            plane.basicEffect.TextureEnabled = true;
            plane.basicEffect.Texture = texture;
            plane.Draw(camera);
            for (int i = 0; i < stars.Count; i++)
            {
                device.BlendState = BlendState.Additive;
                device.DepthStencilState = DepthStencilState.DepthRead;
                device.RasterizerState = RasterizerState.CullNone;
                // Only Position.Y feeds the star's world matrix, matching the vertical bobbing
                // from Update.
                stars[i].basicEffect.World = Matrix.CreateTranslation(new Vector3(stars[i].Offset.X, stars[i].Position.Y + stars[i].Offset.Y, stars[i].Offset.Z));
                stars[i].basicEffect.Projection = camera.projectionMatrix;
                stars[i].basicEffect.View = camera.viewMatrix;
                stars[i].basicEffect.TextureEnabled = true;
                stars[i].basicEffect.Texture = tahti;
                stars[i].Draw(camera);
            }
        }
    }
}
