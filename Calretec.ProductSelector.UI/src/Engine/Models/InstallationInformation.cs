/*
 * Describes a requested installation: its source type, its source location, the components to
 * install, and a licence acceptance flag.
 */
using System.Collections.Generic;
using Calretec.ProductSelector.UI.ViewModels;

namespace Calretec.ProductSelector.UI.Engine.Models
{
    public class InstallationInformation
    {
        public InstallationInformation(InstallationType installationType, string sourceLocation, IEnumerable<ComponentDescriptionViewModel> components)
        {
            // Every new instance starts with the licence not accepted; the property has a public
            // setter, so its state can change later.
            IsLicenceAgreementAccepted = false;
            InstallationType = installationType;
            SourceLocation = sourceLocation;
            Components = components;
        }

        public bool IsLicenceAgreementAccepted { get; set; }

        public InstallationType InstallationType { get; set; }

        public string SourceLocation { get; set; }

        /// <summary>
        /// Set only in the constructor, and the reference is kept as given; a lazy query passed in
        /// runs again on every enumeration.
        /// </summary>
        public IEnumerable<ComponentDescriptionViewModel> Components { get; private set; }
    }
}
