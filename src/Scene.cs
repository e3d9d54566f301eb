/*
 * Scene contract: Update advances state from game time; Draw renders through a camera.
 */
using Microsoft.Xna.Framework;

namespace Soviet
{
    interface Scene
    {
        void Update(GameTime gameTime);
        void Draw(GameTime gameTime, Camera camera);
    }
}
