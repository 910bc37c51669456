/*
 * Builds InstallationInformation for the two install sources. Online always uses the fixed
 * Location.ExtranetWebApi as its source, while Offline uses the location the caller passes.
 */
using System.Collections.Generic;
using Calretec.ProductSelector.UI.Engine.Models;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.Utilities
{
    public class InstallationInformationFactory : IInstallationInformationFactory
    {
        public InstallationInformation Create(IEnumerable<ComponentDescriptionViewModel> components)
        {
            // Each instance returned here starts with IsLicenceAgreementAccepted false, set by the
            // InstallationInformation constructor.
            return new InstallationInformation(InstallationType.Online, Location.ExtranetWebApi, components);
        }

        public InstallationInformation CreateOffline(IEnumerable<ComponentDescriptionViewModel> components, string location)
        {
            return new InstallationInformation(InstallationType.Offline, location, components);
        }
    }
}
