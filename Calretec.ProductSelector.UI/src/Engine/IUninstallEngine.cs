/*
 * Contract for removing one product component synchronously, reporting progress and returning a
 * success or error ProcessResult.
 */
using System;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IUninstallEngine
    {
        ProcessResult Uninstall(ProductDescriptionViewModel product, ComponentDescriptionViewModel component, IProgress<UpdatedProgress> progress);
    }
}
