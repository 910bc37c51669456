/*
 * Contract for installing one product component asynchronously, using the source type and location
 * in InstallationInformation and returning a ProcessResult.
 */
using System;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IComponentInstallEngine
    {
        Task<ProcessResult> Install(InstallationInformation installationInformation, ComponentDescriptionViewModel component, ProductDescriptionViewModel product, IProgress<UpdatedProgress> progress);
    }
}
