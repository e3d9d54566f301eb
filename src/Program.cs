using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Soviet
{
    /// <summary>
    /// Entry point; the Main class is the XNA game, not this method.
    /// </summary>
    static class Program
    {
        private static void Main(string[] args)
        {
            // The using block disposes the game and its graphics device once Run returns after
            // Exit.
            using (Main game = new Main())
                game.Run();
        }
    }
}
