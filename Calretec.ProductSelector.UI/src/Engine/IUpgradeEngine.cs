/*
 * Contract for upgrading a product asynchronously from UpgradeInformation, reporting progress
 * through IProgress and returning a single ProcessResult.
 */
using System;
using System.Threading.Tasks;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine
{
    public interface IUpgradeEngine
    {
        Task<ProcessResult> Upgrade(UpgradeInformation upgradeInformation, IProgress<UpdatedProgress> progress, ProductDescriptionViewModel product);
    }
}
