/*
 * Defines the product entry members that views bind to, shared by a real product and the
 * empty-product entry; only RecreateShortcuts has a default body.
 */
using Caliburn.Micro;
using Calretec.ProductSelector.Contracts;
using Calretec.ProductSelector.UI.Infrastructure;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public abstract class ProductDescriptionViewModelBase : PropertyChangedBase
    {

        public abstract string Name { get; set; }

        public abstract bool CanInstall { get; }

        public abstract BindableCollectionEx<ComponentDescriptionViewModel> Components { get; }

        public abstract string LaunchLocation { get; }

        public abstract bool CanLaunch { get; }

        public abstract bool CanRecreateShortcuts { get; }

        /// <summary>
        /// Does nothing by default.
        /// </summary>
        public virtual void RecreateShortcuts()
        {
        }
    }
}
