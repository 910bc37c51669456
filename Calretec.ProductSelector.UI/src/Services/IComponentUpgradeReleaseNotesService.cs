/*
 * Contract for getting, as a string, the URI of a component's upgrade release notes for a product.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Services
{
    public interface IComponentUpgradeReleaseNotesService
    {
        string GetUpgradeReleaseNotesUri(ProductDescriptionViewModel product, ComponentDescription component);
    }
}
