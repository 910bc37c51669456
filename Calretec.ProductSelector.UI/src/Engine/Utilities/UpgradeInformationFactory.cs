/*
 * Builds UpgradeInformation for the given components, always as an Online upgrade from
 * Location.ExtranetWebApi, the same source InstallationInformationFactory.Create uses.
 */
using System.Collections.Generic;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.Utilities
{
    public class UpgradeInformationFactory : IUpgradeInformationFactory
    {
        public UpgradeInformation Create(IEnumerable<ComponentDescriptionViewModel> components)
        {
            return new UpgradeInformation(InstallationType.Online, Location.ExtranetWebApi, components);
        }
    }
}
