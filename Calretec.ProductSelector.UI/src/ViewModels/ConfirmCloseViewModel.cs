/*
 * Close-confirmation dialog showing the supplied message; Yes sets Continue to true and closes the
 * dialog, while any other way of closing leaves Continue false.
 */
using Caliburn.Micro;

namespace Calretec.ProductSelector.UI.ViewModels
{
    public sealed class ConfirmCloseViewModel : ViewModelBase
    {
        public bool Continue { get; set; }

        public ConfirmCloseViewModel(IEventAggregator eventAggregator, string cancelMessage)
            : base(eventAggregator)
        {
            DisplayName = "Confirm Close";
            CancelMessage = cancelMessage;
        }

        public string CancelMessage { get; }

        public void Yes()
        {
            Continue = true;
            TryCloseAsync();
        }
    }
}
