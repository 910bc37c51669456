// Stands in for the vendor's extranet (licence and download service): answers
// GET api/ProductDescription/?licenceKey=... (the product list, which is also the licence key check)
// with the refusal the product selector understands ({"InvalidLicenceKey":true} and no products).
// Every key is refused; no key is known to it. Any other request gets 404 Not Found.
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace Extranet
{
    public sealed class ExtranetServer : IDisposable
    {
        private const string RefusedLicenceKey =
            "{\"ProductDescriptions\":[],\"InvalidLicenceKey\":true,\"NoInstallableProducts\":true," +
            "\"MaxVersionLimitedByLicencePoolConfiguration\":false,\"MaxVersionLimitedByMaintenenceStatus\":false," +
            "\"MaxVersionLimitedByProductSelector\":false,\"LatestAvailableProductVersion\":null,\"ProductSelectorUpgradeAvailable\":false}";

        private readonly HttpListener _listener = new HttpListener();

        /// <param name="prefix">The address to listen on, for example http://localhost:5480/.</param>
        public ExtranetServer(string prefix)
        {
            Prefix = prefix.EndsWith("/") ? prefix : prefix + "/";
            _listener.Prefixes.Add(Prefix);
        }

        public string Prefix { get; }

        public void Start()
        {
            _listener.Start();
            Task.Run(ListenAsync);
        }

        public void Dispose()
        {
            if (_listener.IsListening)
            {
                _listener.Stop();
            }

            _listener.Close();
        }

        private async Task ListenAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }

                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath.TrimEnd('/');
            string body;
            if (request.HttpMethod == "GET" && path.EndsWith("/api/ProductDescription", StringComparison.OrdinalIgnoreCase)
                && !string.IsNullOrEmpty(request.QueryString["licenceKey"]))
            {
                Console.WriteLine("[Extranet] licence key check refused");
                context.Response.StatusCode = 200;
                context.Response.ContentType = "application/json; charset=utf-8";
                body = RefusedLicenceKey;
            }
            else
            {
                context.Response.StatusCode = 404;
                context.Response.ContentType = "text/plain; charset=utf-8";
                body = "Not found";
            }

            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
