/*
 * Checks that a client connecting to a shared net.tcp port still gets its reply after the host
 * drops the first forwarded connection. Share sets up routing from the public port to the
 * endpoint's listen port. A raw TcpListener plays the host: it reads and drops the first preamble,
 * then reads a second one and answers. The client writes the preamble by hand and waits for the
 * single reply byte.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Text;
using System.Threading.Tasks;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// The router on a shared net.tcp port hands a client's connection to the host of the path its
    /// preamble names. A host that closes a connection before its preamble ack (as Mono's listener
    /// at times does) is connected to again, so the client still gets its ack.
    /// </summary>
    public class NetTcpPortSharingTests
    {
        [Fact]
        public void AConnectionTheHostClosedBeforeItsAckIsMadeAgain()
        {
            // This is the port the client dials, while the host listens on the port that Share
            // leaves in ListenUri.
            var publicPort = FreePort();
            var address = $"net.tcp://localhost:{publicPort}/TakeOffCommand";
            var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(ITakeOffCommandService)), new NetTcpBinding(SecurityMode.None), new EndpointAddress(address));
            NetTcpPortSharing.Share(endpoint);
            var host = new TcpListener(IPAddress.Loopback, endpoint.ListenUri.Port);
            host.Start();
            var hosted = Task.Run(() =>
            {
                // Disposing this connection after its preamble, without replying, is the early
                // close that the router must recover from.
                using (var first = host.AcceptTcpClient())
                {
                    ReadPreamble(first.GetStream());
                }

                // This second accept only happens if the router connects again and resends the
                // preamble.
                var second = host.AcceptTcpClient();
                ReadPreamble(second.GetStream());
                second.GetStream().WriteByte(0x0B);
                // The connection is returned still open, so the reply is not cut off before the
                // client reads it; it is closed at the end of the test.
                return second;
            });

            using (var client = new TcpClient("127.0.0.1", publicPort))
            {
                var stream = client.GetStream();
                var via = Encoding.UTF8.GetBytes(address);
                // The via length is written as one byte, so this only works while the address is
                // under 256 bytes long.
                var preamble = new List<byte> { 0x00, 1, 0, 0x01, 2, 0x02, (byte)via.Length };
                preamble.AddRange(via);
                preamble.AddRange(new byte[] { 0x03, 0x08, 0x0C });
                stream.Write(preamble.ToArray(), 0, preamble.Count);
                // With a 30-second timeout, a reply that never comes fails the test instead of
                // hanging it.
                stream.ReadTimeout = 30000;

                Assert.Equal(0x0B, stream.ReadByte());
            }

            hosted.Result.Close();
            host.Stop();
        }

        /// <summary>
        /// Reads and discards bytes up to 0x0C, the last byte the client's preamble sends.
        /// </summary>
        private static void ReadPreamble(NetworkStream stream)
        {
            while (stream.ReadByte() != 0x0C)
            {
            }
        }

        /// <summary>
        /// Binding port 0 makes the system choose a free port, which is read back and then released
        /// for the test to reuse.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
