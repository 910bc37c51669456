/*
 * Describes a product entry with nothing to offer: a fixed name that ignores assignments, no
 * launch location, and install, launch and shortcut actions all disabled.
 */
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public class NoAvailableProductsViewModel : ProductDescriptionViewModelBase
    {
        public override string Name { get => "No products available"; set { } }

        public override bool CanInstall => false;

        /// <summary>
        /// Returns a new empty collection on each read.
        /// </summary>
        public override BindableCollectionEx<ComponentDescriptionViewModel> Components => new BindableCollectionEx<ComponentDescriptionViewModel>();

        public override string LaunchLocation => "";

        public override bool CanLaunch => false;

        public override bool CanRecreateShortcuts => false;
    }
}
