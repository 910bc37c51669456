/*
 * Contract for resolving a component's download URI; the online locator passes the returned string
 * to new Uri.
 */
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Services
{
    public interface IComponentDownloadUriService
    {
        string GetComponentDownloadUri(ProductDescriptionViewModel product, ComponentDescription component, string sourcePath);
    }
}
