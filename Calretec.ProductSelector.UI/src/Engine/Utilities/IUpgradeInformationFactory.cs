/*
 * Contract for building, from a set of components, the UpgradeInformation that IUpgradeEngine
 * consumes.
 */
using System.Collections.Generic;
using Calretec.ProductSelector.UI.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.Utilities
{
    public interface IUpgradeInformationFactory
    {
        UpgradeInformation Create(IEnumerable<ComponentDescriptionViewModel> components);
    }
}
