/*
 * Contract for building InstallationInformation, with Create for online installs and CreateOffline
 * for installs from a given local location.
 */
using System.Collections.Generic;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.Utilities
{
    public interface IInstallationInformationFactory
    {
        InstallationInformation Create(IEnumerable<ComponentDescriptionViewModel> components);
        InstallationInformation CreateOffline(IEnumerable<ComponentDescriptionViewModel> components, string location);
    }
}
