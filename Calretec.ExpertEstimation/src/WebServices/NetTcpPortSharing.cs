using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Description;
using System.Text;
using System.Threading.Tasks;

namespace Calretec.ExpertEstimation.WebServices
{
    /// <summary>
    /// Lets several ServiceHosts share one net.tcp port under Mono, whose TCP transport opens its
    /// own socket per host, so the second host on a port fails with "Address already in use".
    /// Share gives the endpoint a private loopback listen address (its own port, same path) and
    /// keeps its address; one router per shared port accepts the connections, reads the .NET
    /// Message Framing preamble (its Via record is the address the client called) and relays the
    /// connection, with the bytes it read, to the endpoint registered for that path. On .NET,
    /// where hosts in one process already share a port, Share leaves the endpoint alone.
    /// </summary>
    public static class NetTcpPortSharing
    {
        private static readonly Dictionary<int, Router> Routers = new Dictionary<int, Router>();

        /// <summary>
        /// Call before the endpoint's host opens; the router for the endpoint's port starts on the
        /// first call for that port.
        /// </summary>
        public static void Share(ServiceEndpoint endpoint)
        {
            var address = endpoint.Address.Uri;
            if (Type.GetType("Mono.Runtime") == null || address.Scheme != "net.tcp")
            {
                return;
            }

            var privatePort = FreeLoopbackPort();
            endpoint.ListenUri = new UriBuilder(address) { Host = IPAddress.Loopback.ToString(), Port = privatePort }.Uri;
            lock (Routers)
            {
                if (!Routers.TryGetValue(address.Port, out var router))
                {
                    router = new Router(address);
                    Routers.Add(address.Port, router);
                }

                router.Add(address.AbsolutePath, privatePort);
            }
        }

        private static int FreeLoopbackPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private sealed class Router
        {
            private const int MaxPreambleAttempts = 5;
            private readonly Dictionary<string, int> _ports = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            private readonly TcpListener _listener;

            public Router(Uri address)
            {
                // Like Mono's own listener: "localhost" listens on every address.
                var ip = address.Host.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                    ? IPAddress.Any
                    : Dns.GetHostEntry(address.Host).AddressList[0];
                _listener = new TcpListener(ip, address.Port);
                _listener.Start();
                Task.Run(AcceptLoop);
            }

            public void Add(string path, int port)
            {
                lock (_ports)
                {
                    _ports[path.TrimEnd('/')] = port;
                }
            }

            private async Task AcceptLoop()
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = await _listener.AcceptTcpClientAsync().ConfigureAwait(false);
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    catch (SocketException)
                    {
                        continue;
                    }

                    var _ = Task.Run(() => Relay(client));
                }
            }

            private async Task Relay(TcpClient client)
            {
                TcpClient service = null;
                try
                {
                    client.NoDelay = true;
                    var clientStream = client.GetStream();
                    var preamble = new MemoryStream();
                    var via = ReadVia(clientStream, preamble);
                    int port;
                    lock (_ports)
                    {
                        if (!_ports.TryGetValue(via.AbsolutePath.TrimEnd('/'), out port))
                        {
                            throw new InvalidDataException("No service at " + via);
                        }
                    }

                    ReadToPreambleEnd(clientStream, preamble);
                    var connected = await ConnectAndSendPreamble(port, preamble).ConfigureAwait(false);
                    service = connected.Service;
                    await clientStream.WriteAsync(new[] { connected.Answer }, 0, 1).ConfigureAwait(false);
                    await Task.WhenAll(Pump(client, service), Pump(service, client)).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // A broken connection, or one for a path nobody registered, is dropped: the
                    // client sees the connection close.
                }
                finally
                {
                    service?.Close();
                    client.Close();
                }
            }

            /// <summary>
            /// Connects to the endpoint and sends the preamble, then waits for the endpoint's first
            /// byte (its preamble ack), which the caller passes on to the client. Mono's TCP
            /// listener at times leaves an accepted connection unread while it serves the next one,
            /// so a connection that gets no answer is dropped and the preamble sent again on a new
            /// one; a connection refused or closed before its ack is tried again the same way. The
            /// client sends nothing more until it has the ack.
            /// </summary>
            private static async Task<(TcpClient Service, byte Answer)> ConnectAndSendPreamble(int port, MemoryStream preamble)
            {
                var answer = new byte[1];
                for (var attempt = 1; ; attempt++)
                {
                    var service = new TcpClient { NoDelay = true };
                    try
                    {
                        await service.ConnectAsync(IPAddress.Loopback, port).ConfigureAwait(false);
                        var serviceStream = service.GetStream();
                        await serviceStream.WriteAsync(preamble.GetBuffer(), 0, (int)preamble.Length).ConfigureAwait(false);
                        var read = serviceStream.ReadAsync(answer, 0, 1);
                        if (attempt == MaxPreambleAttempts || await Task.WhenAny(read, Task.Delay(TimeSpan.FromSeconds(2 * attempt))).ConfigureAwait(false) == read)
                        {
                            if (await read.ConfigureAwait(false) == 0)
                            {
                                throw new EndOfStreamException();
                            }

                            return (service, answer[0]);
                        }
                    }
                    catch (Exception) when (attempt < MaxPreambleAttempts)
                    {
                        // The client has had nothing yet: a new connection is tried after a pause.
                        service.Close();
                        await Task.Delay(TimeSpan.FromMilliseconds(200 * attempt)).ConfigureAwait(false);
                        continue;
                    }
                    catch (Exception)
                    {
                        service.Close();
                        throw;
                    }

                    service.Close();
                }
            }

            /// <summary>
            /// Copies one direction until its sender closes, then passes the close on, so each side
            /// can still finish its framing end records; a failure drops both connections.
            /// </summary>
            private static async Task Pump(TcpClient from, TcpClient to)
            {
                try
                {
                    var input = from.GetStream();
                    var output = to.GetStream();
                    var buffer = new byte[81920];
                    int read;
                    while ((read = await input.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    {
                        await output.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                    }

                    to.Client.Shutdown(SocketShutdown.Send);
                }
                catch (Exception)
                {
                    from.Close();
                    to.Close();
                }
            }

            /// <summary>
            /// Reads the framing records before the Via (version: 0x00 major minor; mode: 0x01
            /// mode) and the Via record (0x02, a 7-bit encoded length, UTF-8 URI), copying every
            /// byte read to preamble.
            /// </summary>
            private static Uri ReadVia(Stream stream, MemoryStream preamble)
            {
                while (true)
                {
                    var record = ReadByte(stream, preamble);
                    switch (record)
                    {
                        case 0x00:
                            ReadByte(stream, preamble);
                            ReadByte(stream, preamble);
                            break;
                        case 0x01:
                            ReadByte(stream, preamble);
                            break;
                        case 0x02:
                            var via = new byte[ReadLength(stream, preamble)];
                            for (var i = 0; i < via.Length; i++)
                            {
                                via[i] = (byte)ReadByte(stream, preamble);
                            }

                            return new Uri(Encoding.UTF8.GetString(via));
                        default:
                            throw new InvalidDataException("Unexpected framing record " + record);
                    }
                }
            }

            /// <summary>
            /// Reads the records after the Via up to the preamble end (0x0C): a known encoding
            /// (0x03 encoding) or an extensible one (0x04, a 7-bit encoded length, the content type).
            /// </summary>
            private static void ReadToPreambleEnd(Stream stream, MemoryStream preamble)
            {
                while (true)
                {
                    var record = ReadByte(stream, preamble);
                    switch (record)
                    {
                        case 0x03:
                            ReadByte(stream, preamble);
                            break;
                        case 0x04:
                            for (var length = ReadLength(stream, preamble); length > 0; length--)
                            {
                                ReadByte(stream, preamble);
                            }

                            break;
                        case 0x0C:
                            return;
                        default:
                            throw new InvalidDataException("Unexpected framing record " + record);
                    }
                }
            }

            private static int ReadLength(Stream stream, MemoryStream preamble)
            {
                var length = 0;
                for (var shift = 0; ; shift += 7)
                {
                    var b = ReadByte(stream, preamble);
                    length |= (b & 0x7F) << shift;
                    if ((b & 0x80) == 0 || shift > 28)
                    {
                        return length;
                    }
                }
            }

            private static int ReadByte(Stream stream, MemoryStream preamble)
            {
                var b = stream.ReadByte();
                if (b < 0)
                {
                    throw new EndOfStreamException();
                }

                preamble.WriteByte((byte)b);
                return b;
            }
        }
    }
}
