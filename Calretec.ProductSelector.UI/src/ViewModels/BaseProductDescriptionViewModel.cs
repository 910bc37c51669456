/*
 * Abstract bindable base for a product entry, exposing its name, components, launch location and
 * whether it can be installed or launched. RecreateShortcuts does nothing unless a subclass
 * overrides it.
 */
using Caliburn.Micro;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public abstract class BaseProductDescriptionViewModel : PropertyChangedBase
    {
        public abstract string Name { get; set; }

        public abstract bool CanInstall { get; }

        public abstract BindableCollectionEx<ComponentDescriptionViewModel> Components { get; }

        public abstract string LaunchLocation { get; }

        public abstract bool CanLaunch { get; }

        public virtual void RecreateShortcuts()
        {
        }
    }
}
