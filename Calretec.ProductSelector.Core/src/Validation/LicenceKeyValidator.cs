/*
 * Decides whether a licence key is usable in two stages: a local format check, then a call to
 * IProductService against the configured extranet web API. A failed format check returns Invalid
 * without any network traffic. In the server stage, a null reply or any exception gives Error, and
 * a key flagged invalid or entitled to no products gives Invalid. Only a key that passes every
 * step gets Valid with an empty message.
 */
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.Core.Models;
using Calretec.ProductSelector.Core.Services;
using Serilog;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Validation
{
    public sealed class LicenceKeyValidator : ILicenceKeyValidator
    {
        private readonly IProductService _productService;
        private readonly IApplicationConfiguration _applicationConfiguration;
        private readonly ILogger _logger;

        public LicenceKeyValidator(IProductService productService, ILogger logger,
            IApplicationConfiguration applicationConfiguration)
        {
            _productService = productService;
            _logger = logger;
            _applicationConfiguration = applicationConfiguration;
        }

        public async Task<(LicenceValidationResult, string)> ValidateAsync(string licenceKey)
        {
            var (result, message) = ValidateKeyFormat(licenceKey);

            if (!result)
            {
                return (LicenceValidationResult.Invalid, message);
            }

            try
            {
                var response =
                    await _productService.GetProductsAsync(_applicationConfiguration.ExtranetWebApiUrl, licenceKey)
                        .ConfigureAwait(false);

                if (response == null)
                {
                    return (LicenceValidationResult.Error, "Product Description Response was null.");
                }

                if (response.InvalidLicenceKey)
                {
                    return (LicenceValidationResult.Invalid, "The licence key is invalid.");
                }

                // A null ProductDescriptions list makes Any throw; the exception is caught below
                // and reported as Error.
                if (!response.ProductDescriptions.Any())
                {
                    return (LicenceValidationResult.Invalid, "There are no products available with the provided licence key.");
                }
            }
            catch (Exception ex)
            {
                // ProductService rethrows request failures, so network and server errors arrive
                // here and become Error, with the exception text appended to the message.
                _logger.Error(ex, "[LicenceKeyValidator][ValidateAsync] failed");

                return (LicenceValidationResult.Error, "Unable to contact licencing server server " + ex.Message);
            }
            return (LicenceValidationResult.Valid, string.Empty);
        }

        public (bool, string) ValidateKeyFormat(String licenceKey)
        {
            // Null and empty keys stop here; a whitespace-only key goes on and fails the pattern.
            if (string.IsNullOrEmpty(licenceKey))
            {
                return (false, "Licence key is blank.");
            }

            // Hyphens are removed before matching, so only the count of 18 letters or digits is
            // checked. A key with hyphens in any position, or none at all, passes. Lowercase
            // letters are accepted, unlike in Constants.LicenceKeyMask. For example, groups of 4,
            // 4, 5 and 5 give 18 after stripping.
            const string pattern = "^[0-9A-Za-z]{18}$";

            var regex = new Regex(pattern);

            var testString = licenceKey.Replace("-", string.Empty);

            return !regex.IsMatch(testString)
                ? (false, "Licence key is not in the correct format.")
                : (true, string.Empty);
        }
    }
}
