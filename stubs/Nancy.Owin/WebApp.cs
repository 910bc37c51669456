// Stand-in for Microsoft.Owin.Hosting (WebApp.Start, StartOptions) with the
// Microsoft.Owin.Host.HttpListener server: listens on the given URLs with System.Net.HttpListener
// and runs each request through the OWIN application built by the start-up action.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Microsoft.Owin.Hosting
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    public class StartOptions
    {
        public StartOptions()
        {
        }

        public StartOptions(string url)
        {
            Urls.Add(url);
        }

        /// <summary>Listener prefixes such as "http://+:1234" (a trailing '/' is added when missing).</summary>
        public IList<string> Urls { get; } = new List<string>();
    }

    public static class WebApp
    {
        public static IDisposable Start(string url, Action<global::Owin.IAppBuilder> startup)
        {
            return Start(new StartOptions(url), startup);
        }

        /// <summary>Builds the application, starts listening and returns the server; disposing
        /// it stops listening.</summary>
        public static IDisposable Start(StartOptions options, Action<global::Owin.IAppBuilder> startup)
        {
            var listener = new HttpListener();
            foreach (var url in options.Urls)
            {
                listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            }

            var builder = new AppBuilder();
            builder.Properties["System.Net.HttpListener"] = listener;
            builder.Properties["host.Addresses"] = options.Urls.ToList();
            startup(builder);
            var app = builder.Build();

            listener.Start();
            return new HttpListenerServer(listener, app);
        }
    }

    internal sealed class HttpListenerServer : IDisposable
    {
        private readonly HttpListener _listener;
        private readonly AppFunc _app;
        private readonly Thread _acceptThread;
        private volatile bool _stopping;

        public HttpListenerServer(HttpListener listener, AppFunc app)
        {
            _listener = listener;
            _app = app;
            _acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "OWIN HttpListener" };
            _acceptThread.Start();
        }

        private void AcceptLoop()
        {
            while (!_stopping)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception) when (_stopping || !_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException e)
                {
                    Trace.TraceError("HttpListener failed to accept a request: " + e.Message);
                    continue;
                }
                Task.Run(() => ProcessAsync(context));
            }
        }

        private async Task ProcessAsync(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var responseHeaders = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
            var env = new Dictionary<string, object>(StringComparer.Ordinal);
            var body = new CommittingStream(response.OutputStream, () => Commit(env, response));

            env["owin.Version"] = "1.0";
            // The token is never cancelled in this stub, whereas Katana's HttpListener server
            // cancels owin.CallCancelled when the client disconnects, so a long-running handler
            // here keeps running after the caller has gone.
            env["owin.CallCancelled"] = CancellationToken.None;
            env["owin.RequestMethod"] = request.HttpMethod;
            env["owin.RequestScheme"] = request.Url.Scheme;
            env["owin.RequestPathBase"] = string.Empty;
            env["owin.RequestPath"] = Uri.UnescapeDataString(request.Url.AbsolutePath);
            env["owin.RequestQueryString"] = request.Url.Query.TrimStart('?');
            env["owin.RequestProtocol"] = "HTTP/" + request.ProtocolVersion;
            env["owin.RequestHeaders"] = request.Headers.AllKeys.ToDictionary(k => k, k => new[] { request.Headers[k] }, StringComparer.OrdinalIgnoreCase);
            env["owin.RequestBody"] = request.InputStream;
            env["owin.ResponseHeaders"] = responseHeaders;
            // The environment carries no server.OnSendingHeaders entry here, although Katana
            // supplies one, so a middleware that looks it up finds nothing in this stub.
            env["owin.ResponseBody"] = body;
            env["server.User"] = context.User;
            env["server.RemoteIpAddress"] = request.RemoteEndPoint?.Address.ToString();
            env["server.RemotePort"] = request.RemoteEndPoint?.Port.ToString();
            env["server.LocalIpAddress"] = request.LocalEndPoint?.Address.ToString();
            env["server.LocalPort"] = request.LocalEndPoint?.Port.ToString();
            env["server.IsLocal"] = request.IsLocal;
            env["System.Net.HttpListenerContext"] = context;

            try
            {
                await _app(env).ConfigureAwait(false);
                body.EnsureCommitted();
                response.Close();
            }
            catch (Exception e)
            {
                Trace.TraceError("Request " + request.Url + " failed: " + e);
                if (!body.Committed)
                {
                    try
                    {
                        response.StatusCode = 500;
                        response.ContentLength64 = 0;
                        response.Close();
                        return;
                    }
                    catch (Exception)
                    {
                        // fall through to abort
                    }
                }
                response.Abort();
            }
        }

        /// <summary>Copies the OWIN status and headers to the listener's response.</summary>
        private static void Commit(IDictionary<string, object> env, HttpListenerResponse response)
        {
            response.StatusCode = env.TryGetValue("owin.ResponseStatusCode", out var status) && status != null ? Convert.ToInt32(status) : 200;
            if (env.TryGetValue("owin.ResponseReasonPhrase", out var reason) && reason is string phrase && phrase.Length > 0)
            {
                response.StatusDescription = phrase;
            }

            var headers = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
            foreach (var header in headers)
            {
                var values = header.Value ?? new string[0];
                switch (header.Key.ToLowerInvariant())
                {
                    case "content-length":
                        response.ContentLength64 = long.Parse(values.First());
                        break;
                    case "content-type":
                        response.ContentType = values.FirstOrDefault();
                        break;
                    case "transfer-encoding":
                    case "keep-alive":
                        break;
                    default:
                        foreach (var value in values)
                        {
                            try
                            {
                                response.AppendHeader(header.Key, value);
                            }
                            catch (ArgumentException e)
                            {
                                Trace.TraceWarning($"Header {header.Key} was not sent: {e.Message}");
                            }
                        }
                        break;
                }
            }
        }

        public void Dispose()
        {
            _stopping = true;
            try
            {
                _listener.Stop();
                _listener.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            _acceptThread.Join(TimeSpan.FromSeconds(5));
        }
    }

    /// <summary>Sends the status and headers just before the first byte of the body.</summary>
    internal sealed class CommittingStream : Stream
    {
        private readonly Stream _inner;
        private readonly Action _commit;

        public CommittingStream(Stream inner, Action commit)
        {
            _inner = inner;
            _commit = commit;
        }

        public bool Committed { get; private set; }

        public void EnsureCommitted()
        {
            if (!Committed)
            {
                Committed = true;
                _commit();
            }
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public override void Flush()
        {
            EnsureCommitted();
            _inner.Flush();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            EnsureCommitted();
            _inner.Write(buffer, offset, count);
        }

        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
