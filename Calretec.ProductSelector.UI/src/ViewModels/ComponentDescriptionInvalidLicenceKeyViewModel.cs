/*
 * Describes a component while the licence key is invalid. It reuses the base component description
 * but fixes the available actions: uninstall is always allowed, install never is, and whether
 * launch is allowed comes from the caller.
 */
using DevExpress.Mvvm;
using Calretec.ProductSelector.Core.Services;
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public sealed class ComponentDescriptionInvalidLicenceKeyViewModel : ComponentDescriptionViewModel
    {
        public ComponentDescriptionInvalidLicenceKeyViewModel(
            IComponentUpgradeReleaseNotesService componentUpgradeReleaseNotesService,
            IUriExistsService uriExistsService,
            IMessageBoxService messageBoxService,
            ProductDescription product,
            ComponentDescription component,
            bool canLaunch)
            : base(
            componentUpgradeReleaseNotesService,
            uriExistsService,
            messageBoxService,
            product,
            component)
        {
            // CanLaunch has only a getter, so the value passed here stays fixed for the object's
            // lifetime.
            CanLaunch = canLaunch;
        }

        public override bool CanUninstall
        {
            get
            {
                return true;
            }
        }

        public override bool CanInstall
        {
            get
            {
                return false;
            }
        }

        public override bool CanLaunch { get; }
    }
}
