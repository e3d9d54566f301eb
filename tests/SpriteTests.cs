/*
 * Tests that each Update call moves a Block or Kuva by one fixed step, since an empty GameTime
 * still moves them, and that CreateBlockTypes fills five 3x3 shapes.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Soviet.Tests
{
    public class BlockTests
    {
        [Fact]
        public void UpdateFallsBySpeedUntilPlaced()
        {
            Block block = new Block(null) { Position = new Vector2(4, 10), Speed = 2.5 };
            block.Update(new GameTime());
            block.Update(new GameTime());
            // Two steps of 2.5 add 5 to Y: 10 + 2.5 + 2.5 = 15, while X stays 4.
            Assert.Equal(new Vector2(4, 15), block.Position);

            block.IsPlaced = true;
            block.Update(new GameTime());
            Assert.Equal(new Vector2(4, 15), block.Position);
        }

        [Fact]
        public void CreateBlockTypesFillsTheFiveShapes()
        {
            bool[][,] types = new bool[5][,];
            Block.CreateBlockTypes(types);
            // Each shape becomes three rows of '#' and '.', top row first, joined by '/'.
            string[] rows = types.Select(shape => string.Join("/", Enumerable.Range(0, 3).Select(
                r => string.Concat(Enumerable.Range(0, 3).Select(c => shape[r, c] ? '#' : '.'))))).ToArray();
            Assert.Equal(new[] { ".../###/...", ".../###/#..", ".../##./##.", ".../.#./###", ".../.##/.#." }, rows);
            Assert.All(types, shape => Assert.Equal(9, shape.Length));
        }
    }

    public class KuvaTests
    {
        [Fact]
        public void UpdateMovesByVelocityThenPullsItDown()
        {
            Kuva kuva = new Kuva(null, null) { Position = new Vector2(1, 2), Velocity = new Vector2(3, -1) };
            kuva.Update(new GameTime(), 0);
            Assert.Equal(new Vector2(4, 1), kuva.Position);
            Assert.Equal(3f, kuva.Velocity.X);
            // Position first moves by the old velocity (1 + 3, 2 - 1), then Y velocity gains 0.3:
            // -1 + 0.3 = -0.7.
            Assert.Equal(-0.7f, kuva.Velocity.Y, 5);

            kuva.Update(new GameTime(), 0);
            Assert.Equal(7f, kuva.Position.X);
            // Second step: X is 4 + 3 = 7, Y is 1 - 0.7 = 0.3, and Y velocity becomes -0.7 + 0.3 =
            // -0.4.
            Assert.Equal(0.3f, kuva.Position.Y, 5);
            Assert.Equal(-0.4f, kuva.Velocity.Y, 5);
        }

        [Fact]
        public void AlphaClimbsFromZeroAndStopsOnceAtOne()
        {
            Kuva kuva = new Kuva(null, null);
            Assert.Equal(0f, kuva.Alpha);
            kuva.Update(new GameTime(), 0);
            Assert.Equal(0.02f, kuva.Alpha, 5);

            for (int i = 1; i < 60; i++)
                kuva.Update(new GameTime(), 0);
            float reached = kuva.Alpha;
            // Sixty steps of 0.02 would reach 1.2, so this range shows alpha stops rising once it
            // reaches 1.
            Assert.InRange(reached, 1f, 1.02f);
            kuva.Update(new GameTime(), 0);
            Assert.Equal(reached, kuva.Alpha);
        }
    }
}
