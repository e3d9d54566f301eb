/*
 * Runs a scene where a textured plane rises slowly while single planes are launched on random arcs
 * at most every two seconds. When a launched plane has fallen far enough, it is replaced by a copy
 * that keeps sinking and spinning. Update moves the flyer by a per-call translation whose Y part
 * shrinks each call. Draw renders the rising plane, then the flyer only while workInAir is set,
 * then every landed copy.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    class LeninWorks : Scene
    {
        GraphicsDevice device;
        List<PlanePrimitive> leninWorks;
        PlanePrimitive leninWork;
        Matrix leninTrans;
        PlanePrimitive lenin;
        int effect = 1;
        int previous = 0;
        /// <summary>
        /// Milliseconds since the last launch; it keeps counting during a flight, so a new launch
        /// can follow right after a landing.
        /// </summary>
        double sinceLastFire;
        int fireInterval = 2000;
        Texture2D texture, leninTex;
        /// <summary>
        /// Set from launch until the flyer's Y step passes -0.08; Draw checks it, so leninWork,
        /// null before the first launch, is not drawn then.
        /// </summary>
        bool workInAir;
        public LeninWorks(GraphicsDevice device, Texture2D texture, Texture2D lenintex)
        {
            this.device = device;
            leninWorks = new List<PlanePrimitive>();
            this.texture = texture;
            this.leninTex = lenintex;
            leninTrans = Matrix.Identity;
            lenin = new PlanePrimitive(device, 1, new Vector3(0, (float)(device.Viewport.Y - 1.6) , 0), new Vector3(0, 0, 8));
        }

        public void Update(GameTime gameTime)
        {
            Random rand = new Random();
            if (sinceLastFire > fireInterval && !workInAir)
            {
                // The second vector is random: X in [-6, 6) and Z in [-0.5, 0.5).
                leninWork = new PlanePrimitive(device, 1, new Vector3(0, (float)(device.Viewport.Y - 2.4), 0), new Vector3((float)rand.NextDouble()*12-6, 0, (float)(rand.NextDouble() - 0.5)));
                workInAir = true;
                // Per-update step: X in [-0.025, 0.025), Y fixed at 1/15, Z in [-0.0125, 0.0125).
                leninTrans = Matrix.CreateTranslation(new Vector3((float)(rand.NextDouble()/20 - 0.025), Vector3.UnitY.Y / 15, (float)(rand.NextDouble()/40 - 0.0125)));
                sinceLastFire = 0;
            }
            if (workInAir && leninWork != null)
            {
                leninWork.Position = Vector3.Transform(leninWork.Position, leninTrans);
                // The position moves before the step's Y part is lowered, giving a gravity-like
                // arc: going from 1/15 to below -0.08 takes about 294 calls, roughly 4.9 s at 60
                // updates per second.
                leninTrans.Translation -= new Vector3(0, 0.0005f, 0);
                if (leninTrans.Translation.Y < -0.08)
                {
                    workInAir = false;
                    for (int i = 0; i < 1; i++)
                    {
                        // The landed copy starts at the flyer's last position; the loop body runs
                        // once.
                        leninWorks.Add(new PlanePrimitive(device, 1, Vector3.Zero, leninWork.Position));
                    }
                }
            }
            for (int i = 0; i < leninWorks.Count; i++)
            {
                // Each call, landed copies sink 0.01 units and gain yaw equal to the frame's
                // elapsed seconds.
                Matrix mat = Matrix.CreateTranslation(-Vector3.UnitY/100);
                leninWorks[i].Position = Vector3.Transform(leninWorks[i].Position, mat);
                leninWorks[i].Rotation = new Vector3(leninWorks[i].Rotation.X, leninWorks[i].Rotation.Y + gameTime.ElapsedGameTime.Milliseconds / 1000.0f, leninWorks[i].Rotation.Z);
            }
            Matrix leninmat = Matrix.CreateTranslation(Vector3.UnitY / 400);
            // The plane rises 1/400 unit per call, about 0.15 units per second at 60 calls.
            lenin.Position = Vector3.Transform(lenin.Position, leninmat);
            sinceLastFire += gameTime.ElapsedGameTime.Milliseconds;
        }

        public void Draw(GameTime gameTime, Camera camera)
        {
                device.BlendState = BlendState.AlphaBlend;
                device.DepthStencilState = DepthStencilState.DepthRead;
                device.RasterizerState = RasterizerState.CullNone;
                // Scaled by 2 before translating; only Position.Y is used, so only the rise shows.
                lenin.basicEffect.World = Matrix.CreateScale(2) * Matrix.CreateTranslation(new Vector3(lenin.Offset.X, lenin.Position.Y + lenin.Offset.Y, lenin.Offset.Z));
                lenin.basicEffect.Projection = camera.projectionMatrix;
                lenin.basicEffect.View = camera.viewMatrix;
                lenin.basicEffect.EnableDefaultLighting();
                lenin.basicEffect.TextureEnabled = true;
                lenin.basicEffect.Texture = leninTex;
                lenin.Draw(camera);
            if (workInAir)
            {
                device.BlendState = BlendState.Additive;
                device.DepthStencilState = DepthStencilState.DepthRead;
                device.RasterizerState = RasterizerState.CullNone;
                // Unlike the other planes, the flyer uses all three position components, so its
                // random X and Z drift is visible.
                leninWork.basicEffect.World = Matrix.CreateTranslation(new Vector3(leninWork.Position.X + leninWork.Offset.X, leninWork.Position.Y + leninWork.Offset.Y, leninWork.Position.Z + leninWork.Offset.Z));
                leninWork.basicEffect.Projection = camera.projectionMatrix;
                leninWork.basicEffect.View = camera.viewMatrix;
                leninWork.basicEffect.EnableDefaultLighting();
                leninWork.basicEffect.TextureEnabled = true;
                leninWork.basicEffect.Texture = texture;
                leninWork.Draw(camera);
            }
            // j advances alongside the foreach, so leninWorks[j] is the current item.
            int j = 0;
            foreach (var item in leninWorks)
            {
                // Yaw is applied before translation so the copy turns before it is moved; only
                // Position.Y is taken from its position.
                item.basicEffect.World = Matrix.CreateFromYawPitchRoll(item.Rotation.Y, 0, 0) * Matrix.CreateTranslation(new Vector3(leninWorks[j].Offset.X, leninWorks[j].Position.Y + leninWorks[j].Offset.Y, leninWorks[j].Offset.Z));
                item.basicEffect.Projection = camera.projectionMatrix;
                item.basicEffect.View = camera.viewMatrix;
                item.basicEffect.TextureEnabled = true;
                item.basicEffect.Texture = texture;
                j++;
                item.Draw(camera);
            }
        }
    }
}
