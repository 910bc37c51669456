/*
 * Reports whether a URI answers a HEAD request with a 2xx status. WebException and
 * HttpRequestException are logged and yield false. Any other exception propagates to the caller.
 */
using Serilog;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    public sealed class UriExistsService : IUriExistsService
    {
        public async Task<bool> UriExistsAsync(string uri)
        {
            try
            {
                var httpClient = new HttpClient();

                var result =
                    await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, uri));

                // A reachable server that replies 404 or 500 also gives false, and nothing is
                // logged.
                return result.IsSuccessStatusCode;
            }
            catch (Exception ex) when (ex is System.Net.WebException || ex is HttpRequestException)
            {
                Log.Error(ex, "[UriExistsService][UriExistsAsync] Check Url exists failed.");

                return false;
            }
        }
    }
}
