using Calretec.ProductSelector.Contracts;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services;

/// <summary>
/// Defines a service to get product information.
/// </summary>
public interface IProductService
{
    /// <summary>
    /// Fetches the products available to a licence key from the given extranet address.
    /// </summary>
    Task<ProductDescriptionResponse> GetProductsAsync(string extranetUrl, string licenceKey);
}
