// Stand-in for the stage light controller that Main sends its light packets to over UDP.
// It listens on 127.0.0.1:9909 and prints each packet's light index (byte 7) and its red,
// green and blue (bytes 8 to 10).
using System;
using System.Net;
using System.Net.Sockets;

namespace Lights
{
    static class Program
    {
        private static void Main(string[] args)
        {
            using (UdpClient server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 9909)))
            {
                Console.WriteLine("Listening on 127.0.0.1:9909");
                IPEndPoint sender = null;
                while (true)
                {
                    byte[] packet = server.Receive(ref sender);
                    Console.WriteLine("light {0}: red {1} green {2} blue {3}", packet[7], packet[8], packet[9], packet[10]);
                }
            }
        }
    }
}
