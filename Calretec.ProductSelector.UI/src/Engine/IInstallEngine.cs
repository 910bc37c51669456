/*
 * Contract for installing a product's components asynchronously from InstallationInformation,
 * returning a sequence of ProcessResult values with progress sent through IProgress.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IInstallEngine
    {
        Task<IEnumerable<ProcessResult>> Install(InstallationInformation installationInformation, IProgress<UpdatedProgress> progress, ProductDescriptionViewModel product);
    }
}
