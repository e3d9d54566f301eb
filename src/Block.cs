/*
 * Models a falling piece. Update moves it down by Speed pixels per call until IsPlaced is set, and
 * Draw paints Image at Position at the texture's own size with a red tint. CreateBlockTypes fills
 * a caller's array with five fixed 3×3 grids, and Shape holds one such grid, though neither Update
 * nor Draw reads it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    public class Block
    {
        private bool isPlaced;
        private bool[,] shape;
        private Vector2 position;
        private Texture2D image;
        private double speed;

        public bool IsPlaced { get { return isPlaced; }set { isPlaced = value; } }

        public bool[,] Shape { get { return shape; } set { shape = value; } }

        public Vector2 Position { get { return position; } set { position = value; } }

        public Texture2D Image { get { return image; } set { image = value; } }

        public double Speed { get { return speed; } set { speed = value; } }

        /// <summary>
        /// Only the grid is set here. Speed starts at 0, so the block stays still until Speed is
        /// assigned, and Image must be set before Draw is called.
        /// </summary>
        public Block(bool[,] shape)
        {
            this.shape = shape;
        }

        public void Update(GameTime gameTime)
        {
            if (!isPlaced)
            {
                // The step happens once per call and is not scaled by elapsed time, so a Speed of
                // 2.5 moves the block 2.5 pixels on every Update.
                position.Y += (float)speed;
            }
        }

        public void Draw(SpriteBatch sb)
        {
            // The int casts truncate the position, so a block at Y 10.7 is drawn starting at pixel
            // row 10.
            sb.Draw(image, new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height), Color.Red);
        }

        /// <summary>
        /// Writes slots 0 to 4, so the array needs at least five elements, and any grids already
        /// there are replaced. Each grid is indexed [row, column], with true marking a filled cell.
        /// </summary>
        public static void CreateBlockTypes(bool[][,] blockTypeArray)
        {
            blockTypeArray[0] = new bool[,]
                { {false, false, false },
                  {true, true, true },
                  {false, false, false },
                };

            blockTypeArray[1] = new bool[,]
                { {false, false, false},
                  {true, true, true},
                  {true, false, false}
                };

            blockTypeArray[2] = new bool[,]
                { {false, false, false },
                  {true, true, false },
                  {true, true, false },
                };
            blockTypeArray[3] = new bool[,]
                { {false, false, false},
                  {false, true, false},
                  {true, true, true}
                };
            blockTypeArray[4] = new bool[,]
                { {false, false, false},
                  {false, true, true},
                  {false, true, false},
                };
        }
    }
}
