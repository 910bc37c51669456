/*
 * Resolves the release notes page URI for a product component upgrade.
 */
using Calretec.ProductSelector.Contracts;
using System.Threading.Tasks;

namespace Calretec.ProductSelector.Core.Services
{
    public interface IComponentUpgradeReleaseNotesService
    {
        Task<string> GetUpgradeReleaseNotesUriAsync(ProductDescription product, ComponentDescription component);
    }
}
