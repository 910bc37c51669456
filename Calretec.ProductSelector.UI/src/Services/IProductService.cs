/*
 * Contract for fetching, asynchronously, the product descriptions available to a licence key.
 */
using System.Threading.Tasks;
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.UI.Services
{
    public interface IProductService
    {
        Task<ProductDescriptionResponse> GetProducts(string licenceKey);
    }
}
