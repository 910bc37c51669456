/*
 * Asks the extranet web API where a given product component version can be downloaded. The URL
 * must be absolute, or an InstallationException is thrown before any request is made. Otherwise a
 * ComponentRequest is posted as JSON to the "Component" endpoint, and the DownloadUri from the
 * reply is returned.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine;
using Serilog;
using System;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    public sealed class ComponentDownloadUriService : IComponentDownloadUriService
    {
        private readonly IWebRequestService _webRequestService;
        private readonly ILogger _logger;
        private const string Endpoint = "Component";

        public ComponentDownloadUriService(IWebRequestService webRequestService, ILogger logger)
        {
            _webRequestService = webRequestService;
            _logger = logger;
        }

        public async Task<string> GetComponentDownloadUriAsync(string extranetUrl, string productName,
            string componentName, VersionNumber componentVersion)
        {
            // A relative or malformed value fails here; for example, a bare path such as
            // extranet/api is rejected.
            if (!Uri.TryCreate(extranetUrl, UriKind.Absolute, out var extranetUri))
            {
                Log.Error("[ComponentDownloadUriService][GetComponentDownloadUriAsync] unable to parse URI {extranetUrl}", extranetUrl);

                throw new InstallationException(
                    $"Supplied Extranet Url {extranetUrl} was invalid (must be a valid Uri).");
            }

            _logger.Debug(
                "[ComponentDownloadUriService][GetComponentDownloadUriAsync] Get Download URI for " +
                productName + " " + componentName);

            var request = new ComponentRequest
            {
                ProductName = productName,
                ComponentName = componentName,
                Version = componentVersion
            };

            // A null response and a null DownloadUri both become an empty string. Callers
            // therefore see an empty string, never null, when no download is known.
            var downloadUri = (await _webRequestService.GetResponseContentFromJsonPostAsync<ComponentResponse>(extranetUri, Endpoint, request))?.DownloadUri ?? string.Empty;

            _logger.Debug("[ComponentDownloadUriService][GetComponentDownloadUriAsync] Component Download URI {downloadUri}", downloadUri);

            return downloadUri;
        }
    }
}
