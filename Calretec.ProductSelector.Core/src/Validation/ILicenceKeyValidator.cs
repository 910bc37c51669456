using Calretec.ProductSelector.Core.Models;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Validation;

/// <summary>
/// Defines a method to interrogate Product Selector to see whether a licence key is valid.
/// </summary>
public interface ILicenceKeyValidator
{
    /// <summary>
    /// Validates the licence key using the web API.
    /// <para> Throws an <see cref="ProductSelectorEndpointFailureException"/> if an unexpected response is sent from Product Selector.</para>
    /// </summary>
    /// <param name="licenceKey">The licence key to validate.</param>
    /// <returns>(<see cref="LicenceValidationResult"/> result, string message)</returns>
    Task<(LicenceValidationResult Result, string ErrorMessage)> ValidateAsync(string licenceKey);

    /// <summary>
    /// Performs a light validation of the licence key to check it's actually well formed.
    /// </summary>
    (bool IsValid, string ErrorMessage) ValidateKeyFormat(string licenceKey);
}
