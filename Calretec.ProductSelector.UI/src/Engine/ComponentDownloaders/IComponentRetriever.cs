/*
 * Contract for fetching a component's package as bytes for an installation type and source
 * location, with progress sent through the given IProgress.
 */
using System;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.ComponentDownloaders
{
    public interface IComponentRetriever
    {
        Task<byte[]> RetrieveComponent(InstallationType installationType, string sourceLocation, ComponentDescriptionViewModel component, ProductDescriptionViewModel product, IProgress<UpdatedProgress> progress);
    }
}
