/*
 * Wraps one product description and its component view models, and works out install, launch and
 * shortcut state from the components on each read. Any component change re-raises those derived
 * properties. RecreateShortcuts hands each installed component that needs a shortcut to the
 * shortcut factory.
 */
using System.Linq;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.Core.Engine;
using Calretec.ProductSelector.UI.Infrastructure;
using Caliburn.Micro;
using DevExpress.Mvvm;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public sealed class ProductDescriptionViewModel : ProductDescriptionViewModelBase
    {
        private readonly IShortcutFactory _shortcutFactory;
        private readonly IMessageBoxService _messageBoxService;
        private readonly ProductDescription _product;
        private readonly BindableCollectionEx<ComponentDescriptionViewModel> _components;

        public ProductDescriptionViewModel(ProductDescription product, IShortcutFactory shortcutFactory, IMessageBoxService messageBoxService)
        {
            _product = product;
            _shortcutFactory = shortcutFactory;
            _messageBoxService = messageBoxService;

            _components = new BindableCollectionEx<ComponentDescriptionViewModel>();
            // The derived properties below have no backing fields, so bindings refresh only when
            // these notifications fire on an ItemChanged event.
            _components.ItemChanged += (s, e) =>
            {
                NotifyOfPropertyChange(() => CanInstall);
                NotifyOfPropertyChange(() => LaunchLocation);
                NotifyOfPropertyChange(() => CanLaunch);
                NotifyOfPropertyChange(() => CanRecreateShortcuts);
            };

            Name = product.Name;
            Icon = product.Icon;
        }

        public byte[] Icon { get; set; }
        public override string Name { get; set; }
        public override BindableCollectionEx<ComponentDescriptionViewModel> Components => _components;

        public bool InvalidLicenceKey { get; set; }

        /// <summary>
        /// All is true for an empty list, so a product with no components is installable unless the
        /// licence key is invalid.
        /// </summary>
        public override bool CanInstall => Components.All(c => c.CanInstall) && !InvalidLicenceKey;

        /// <summary>
        /// Uses the first launchable component in collection order; with none it gives an empty
        /// string rather than null.
        /// </summary>
        public override string LaunchLocation => Components.FirstOrDefault(c => c.CanLaunch)?.LaunchLocation ?? string.Empty;

        public override bool CanLaunch => Components.Any(c => c.CanLaunch);

        public override bool CanRecreateShortcuts
        {
            get
            {
                // The shortcut factory is queried on every read, and only when some installed
                // component needs a shortcut.
                return Components.Any(x => x.IsInstalled && x.RequiresShortcut) &&
                       !_shortcutFactory.DoAllShortcutsExist(_product);
            }
        }

        public ProductDescription Product => _product;
        public override void RecreateShortcuts()
        {
            // Copied to an array before the loop; a failure for one component shows a message and
            // the loop carries on with the rest.
            var currentComponents = Components.Where(x => x.IsInstalled && x.RequiresShortcut).ToArray();
            foreach (var c in currentComponents)
            {
                if (!_shortcutFactory.CreateShortcuts(_product, c.Component))
                {
                    _messageBoxService.ShowMessage("Failed to create desktop shortcut, see log for more details.");
                }
                NotifyOfPropertyChange(() => CanRecreateShortcuts);
            }
        }
    }
}
