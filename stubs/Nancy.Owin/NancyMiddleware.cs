// Stand-in for Nancy.Owin 1.x: NancyOptions, the UseNancy extension and the middleware that turns
// an OWIN request into a Nancy request and writes Nancy's response back.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Nancy.Bootstrapper;
using Nancy.Owin;
using Nancy.Responses;

namespace Nancy.Owin
{
    using AppFunc = Func<IDictionary<string, object>, Task>;

    /// <summary>
    /// Nancy.Owin's NancyOptions also has PerformPassThrough, which lets chosen requests go on to
    /// the next middleware; this one holds only the bootstrapper.
    /// </summary>
    public class NancyOptions
    {
        /// <summary>The bootstrapper to run; it is initialised when the middleware is built.</summary>
        public INancyBootstrapper Bootstrapper { get; set; }
    }

    /// <summary>
    /// Every request goes to Nancy (nothing is passed on). The OWIN environment is kept in
    /// context.Items["OWIN_REQUEST_ENVIRONMENT"], so hooks can read e.g. "server.User". Bodies are
    /// written in full before the status is sent, except file responses, which stream from disk;
    /// HEAD requests get the headers only.
    /// </summary>
    public static class NancyMiddleware
    {
        public const string RequestEnvironmentKey = "OWIN_REQUEST_ENVIRONMENT";

        public static Func<AppFunc, AppFunc> UseNancy(NancyOptions options)
        {
            // Unlike Nancy.Owin, whose options fall back to the located default bootstrapper, a
            // missing Bootstrapper throws here.
            var bootstrapper = options?.Bootstrapper ?? throw new ArgumentException("NancyOptions.Bootstrapper must be set.", nameof(options));
            bootstrapper.Initialise();
            var engine = bootstrapper.GetEngine();

            return next => env =>
            {
                // The request is handled synchronously before a completed task is returned;
                // Nancy.Owin awaits the engine's asynchronous HandleRequest instead.
                Handle(engine, env);
                return Task.FromResult(0);
            };
        }

        private static void Handle(INancyEngine engine, IDictionary<string, object> env)
        {
            var method = (string)env["owin.RequestMethod"];
            var requestHeaders = (IDictionary<string, string[]>)env["owin.RequestHeaders"];
            var hostHeader = requestHeaders.TryGetValue("Host", out var hosts) ? hosts.FirstOrDefault() : null;
            var queryString = (string)env["owin.RequestQueryString"];

            var url = new Url
            {
                Scheme = (string)env["owin.RequestScheme"],
                BasePath = (string)env["owin.RequestPathBase"],
                Path = (string)env["owin.RequestPath"],
                Query = string.IsNullOrEmpty(queryString) ? string.Empty : "?" + queryString,
            };
            if (!string.IsNullOrEmpty(hostHeader))
            {
                var colon = hostHeader.LastIndexOf(':');
                if (colon > 0 && !hostHeader.EndsWith("]") && int.TryParse(hostHeader.Substring(colon + 1), out var port))
                {
                    url.HostName = hostHeader.Substring(0, colon);
                    url.Port = port;
                }
                else
                {
                    url.HostName = hostHeader;
                }
            }

            var request = new Request(
                method,
                url,
                (Stream)env["owin.RequestBody"],
                requestHeaders.ToDictionary(h => h.Key, h => (IEnumerable<string>)h.Value, StringComparer.OrdinalIgnoreCase),
                env.TryGetValue("server.RemoteIpAddress", out var ip) ? ip as string : null);

            using (var context = engine.HandleRequest(request, ctx => ctx.Items[RequestEnvironmentKey] = env))
            {
                WriteResponse(env, method, context.Response ?? new Response { StatusCode = HttpStatusCode.NotFound });
            }
        }

        private static void WriteResponse(IDictionary<string, object> env, string method, Response response)
        {
            var headers = (IDictionary<string, string[]>)env["owin.ResponseHeaders"];
            var output = (Stream)env["owin.ResponseBody"];

            env["owin.ResponseStatusCode"] = (int)response.StatusCode;
            if (!string.IsNullOrEmpty(response.ReasonPhrase))
            {
                env["owin.ResponseReasonPhrase"] = response.ReasonPhrase;
            }
            // Only Headers are copied, and response.Cookies are not written, whereas Nancy.Owin
            // adds each cookie as a Set-Cookie value. A Set-Cookie header holding several cookies
            // separated by newlines becomes one value per line.
            foreach (var header in response.Headers)
            {
                if (string.Equals(header.Key, "Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    // The length is taken from the body actually written.
                    continue;
                }
                headers[header.Key] = string.Equals(header.Key, "Set-Cookie", StringComparison.OrdinalIgnoreCase)
                    ? header.Value.Split('\n')
                    : new[] { header.Value };
            }
            if (!string.IsNullOrEmpty(response.ContentType))
            {
                headers["Content-Type"] = new[] { response.ContentType };
            }

            var isHead = string.Equals(method, "HEAD", StringComparison.OrdinalIgnoreCase);
            if (response is GenericFileResponse file && file.Length >= 0)
            {
                headers["Content-Length"] = new[] { file.Length.ToString(CultureInfo.InvariantCulture) };
                if (!isHead)
                {
                    response.Contents(new NonClosingStream(output));
                }
                return;
            }

            var buffer = new MemoryStream();
            try
            {
                response.Contents(buffer);
            }
            catch (Exception e)
            {
                Trace.TraceError("Writing the response body failed: " + e);
                throw;
            }
            var bytes = buffer.ToArray();
            headers["Content-Length"] = new[] { bytes.Length.ToString(CultureInfo.InvariantCulture) };
            if (!isHead && bytes.Length > 0)
            {
                output.Write(bytes, 0, bytes.Length);
            }
        }

        private sealed class NonClosingStream : Stream
        {
            private readonly Stream _inner;

            public NonClosingStream(Stream inner)
            {
                _inner = inner;
            }

            public override bool CanRead => false;
            public override bool CanSeek => false;
            public override bool CanWrite => true;
            public override long Length => throw new NotSupportedException();
            public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
            public override void Flush() => _inner.Flush();
            public override void Write(byte[] buffer, int offset, int count) => _inner.Write(buffer, offset, count);
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                // The host closes the response stream, not the body writer.
                Flush();
            }
        }
    }
}

namespace Owin
{
    public static class NancyAppBuilderExtensions
    {
        public static IAppBuilder UseNancy(this IAppBuilder app, NancyOptions options = null)
        {
            return app.Use(NancyMiddleware.UseNancy(options));
        }
    }
}
