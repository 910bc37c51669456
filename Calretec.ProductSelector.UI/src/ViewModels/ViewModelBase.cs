/*
 * Base class for the application's screens. It gives each screen a shared event aggregator,
 * subscribes the screen to it on construction, and provides an IsVisible flag that starts true and
 * raises change notifications.
 */
using Caliburn.Micro;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public abstract class ViewModelBase : Screen
    {
        private bool _isVisible = true;

        protected ViewModelBase(IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            // Subscribing here means any subclass that implements IHandle receives messages
            // without registering itself.
            eventAggregator.SubscribeOnPublishedThread(this);
        }

        // ReSharper disable once InconsistentNaming
        public bool IsDarkTheme => false;
        public IEventAggregator EventAggregator { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (Equals(_isVisible, value)) return;
                _isVisible = value;
                // ReSharper disable once ExplicitCallerInfoArgument
                NotifyOfPropertyChange(nameof(IsVisible));
            }
        }
    }
}
