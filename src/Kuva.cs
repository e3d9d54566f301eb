/*
 * Animates a sprite in screen pixels. Each Update moves it by Velocity, then adds 0.3 to the
 * downward velocity and raises Alpha by 0.02 until it reaches 1. Draw paints it at its own size
 * with a yellow tint at that opacity.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Soviet
{
    public class Kuva
    {
        private Vector2 position;
        private float alpha;
        private Texture2D image;
        private float rotation;
        private Vector2 velocity;
        public bool goingUp;
        public bool goingLeft;
        public bool rotateRight;
        public GraphicsDevice device;
        public Vector2 Position { get { return position; } set { position = value; } }
        public float Alpha { get { return alpha; } set { alpha = value; } }
        public Texture2D Image { get { return image; } set { image = value; } }
        public float Rotation { get { return rotation; } set { rotation = value; } }
        public Vector2 Velocity { get { return velocity; } set { velocity = value; } }

        public Kuva(GraphicsDevice d, Texture2D kuva)
        {
            device = d;
            image = kuva;
            alpha = 0;
        }

        public void Update(GameTime gameTime, float sin)
        {
            // Position moves by the old velocity before gravity is added. From rest, the first
            // call leaves the sprite in place and the second moves it 0.3 pixels.
            position += velocity;
            velocity.Y += 0.3f;
            // Starting from 0, Alpha needs 50 calls to reach 1, and float rounding can leave it
            // slightly above 1.
            if (alpha < 1)
                alpha += 0.02f;
        }

        public void Draw(SpriteBatch sb)
        {
            // Red and green at 1 with blue at 0 give the yellow tint. The draw below passes
            // rotation 0, so the Rotation property has no effect here.
            Color color = new Color(1.0f, 1.0f, 0, alpha);
            sb.Draw(image, new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height), null, color, 0, Vector2.Zero, SpriteEffects.None, 0);
        }
    }
}
