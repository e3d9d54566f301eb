using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace Soviet.Tests
{
    public class ShowTest
    {
        [Fact]
        public void ShowRunsToItsEndSendingLightBurstsAndFadesOut()
        {
            Environment.SetEnvironmentVariable("LIGHTS_HOST", "127.0.0.1");
            List<byte[]> packets = new List<byte[]>();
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
                // Program.Main, as dotnet starts it.
                Task show = Task.Run(() => typeof(Main).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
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
        }
    }
}
