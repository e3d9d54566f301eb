using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Soviet.Tests
{
    public class ShowTest
    {
        /// <summary>
        /// Main as Program.Main runs it, on a 1280x720 screen, reading two pixels of each drawn
        /// frame: the bottom left corner during the light bursts of the second scene, and a point
        /// right of the centre once the closing picture shows.
        /// </summary>
        class WatchedShow : Main
        {
            public bool flashSeen;
            public List<Color> picturePoints = new List<Color>();

            protected override void Draw(GameTime gameTime)
            {
                base.Draw(gameTime);
                double time = gameTime.TotalGameTime.TotalSeconds;
                Color[] pixel = new Color[1];
                if (time > 15.6 && time < 18.4)
                {
                    GraphicsDevice.GetBackBufferData(new Rectangle(5, 714, 1, 1), pixel, 0, 1);
                    flashSeen |= pixel[0] == Color.White;
                }
                if (time > 102.4 && time < 102.9)
                {
                    GraphicsDevice.GetBackBufferData(new Rectangle(760, 380, 1, 1), pixel, 0, 1);
                    picturePoints.Add(pixel[0]);
                }
            }
        }

        [Fact]
        public void ShowRunsToItsEndSendingLightBurstsAndFadesOut()
        {
            Environment.SetEnvironmentVariable("LIGHTS_HOST", "127.0.0.1");
            List<byte[]> packets = new List<byte[]>();
            WatchedShow game = new WatchedShow();
            using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, 9909)))
            {
                Task receiving = Task.Run(() =>
                {
                    IPEndPoint sender = null;
                    try
                    {
                        // Closing the listener ends a waiting Receive with an empty packet.
                        for (byte[] packet = listener.Receive(ref sender); packet.Length > 0; packet = listener.Receive(ref sender))
                            packets.Add(packet);
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                });
                Task show = Task.Run(() => { using (game) game.Run(); });
                Assert.True(show.Wait(TimeSpan.FromMinutes(5)), "the show did not end by itself");
                Thread.Sleep(500);
                listener.Close();
                receiving.Wait();
            }

            // Each burst: lights 0 to 12 in full colour, then the same lights red only.
            Assert.NotEmpty(packets);
            Assert.Equal(0, packets.Count % 26);
            for (int burst = 0; burst < packets.Count; burst += 26)
            {
                byte red = packets[burst][8];
                for (int i = 0; i < 13; i++)
                {
                    Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, (byte)i, red, red, red }, packets[burst + i]);
                    Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 0, (byte)i, red, 0, 0 }, packets[burst + 13 + i]);
                }
            }
            Assert.Equal(255, packets[0][8]);
            Assert.Equal(0, packets[packets.Count - 1][8]);
            Assert.Equal(0f, MediaPlayer.Volume);

            // The bursts flash the screen white; the closing picture (#800000, 96 pixels at
            // scale 3) is centred on (640, 360), so it reaches 120 pixels right of the centre.
            Assert.True(game.flashSeen, "no white flash");
            Assert.NotEmpty(game.picturePoints);
            Assert.All(game.picturePoints, point => Assert.Equal(new Color(128, 0, 0), point));
        }
    }
}
