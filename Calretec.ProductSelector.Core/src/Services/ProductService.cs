/*
 * Fetches the product descriptions a licence key entitles the user to from the extranet API. The
 * URL must be absolute, or an InstallationException is thrown. The key, the selector name and the
 * Core assembly version are sent as key/value parameters to the "ProductDescription" endpoint.
 * Failures from the request are logged and rethrown unchanged, so LicenceKeyValidator receives
 * them as exceptions.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    public sealed class ProductService : IProductService
    {
        private readonly ILogger _logger;
        private readonly IWebRequestService _webRequestService;
        private const string Endpoint = "ProductDescription";

        public ProductService(ILogger logger, IWebRequestService webRequestService)
        {
            _logger = logger;
            _webRequestService = webRequestService;
        }

        public async Task<ProductDescriptionResponse> GetProductsAsync(string extranetUrl, string licenceKey)
        {
            if (!Uri.TryCreate(extranetUrl, UriKind.Absolute, out var extranetUri))
            {
                Log.Error("[ProductService][GetProductsAsync] unable to parse Uri {extranetUrl}", extranetUrl);

                throw new InstallationException(
                    $"Supplied Extranet Url {extranetUrl} was invalid (must be a valid Uri).");
            }

            // requesterVersion is Constants.ProductSelectorVersion, the version of the assembly
            // that holds Constants, printed with all its parts, for example 3.1.0.0.
            var keyValues = new Dictionary<string, string>
            {
                {"licenceKey", licenceKey},
                {"requesterName", Constants.ProductSelectorName},
                {"requesterVersion", Constants.ProductSelectorVersion.ToString()}
            };

            try
            {
                // With ConfigureAwait(false), the code after the await may run on a thread-pool
                // thread, so it must not touch UI state.
                var response =
                    await _webRequestService.GetResponseContentAsync<ProductDescriptionResponse>(extranetUri, Endpoint,
                            keyValues)
                        .ConfigureAwait(false);

                return response ?? null;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "[ProductService][GetProductsAsync] There was an error retrieving products from Licence Server.");
                // A bare throw preserves the original stack trace for the caller.
                throw;
            }
        }
    }
}
