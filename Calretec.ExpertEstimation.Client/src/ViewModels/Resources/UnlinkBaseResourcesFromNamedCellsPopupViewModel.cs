using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources
{
    /// <summary>
    /// Asks which rates of the selected base resources to unlink from their spreadsheet named
    /// cells: base rates, sell rates or both (one choice at a time, base rates to start with).
    /// Unlink closes it accepted; the caller reads UnlinkBaseRates and UnlinkSellRates.
    /// </summary>
    public class UnlinkBaseResourcesFromNamedCellsPopupViewModel : PopupViewModel
    {
        public delegate UnlinkBaseResourcesFromNamedCellsPopupViewModel Factory();

        private bool _baseRates = true;
        private bool _sellRates;
        private bool _both;

        public UnlinkBaseResourcesFromNamedCellsPopupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider)
            : base(clientEventBroker, securityProvider)
        {
            SetDisplayName("Unlink Named Cells");
            IsReady = true;
        }

        public bool BaseRates
        {
            get => _baseRates;
            set => Choose(value, ref _baseRates);
        }

        public bool SellRates
        {
            get => _sellRates;
            set => Choose(value, ref _sellRates);
        }

        public bool Both
        {
            get => _both;
            set => Choose(value, ref _both);
        }

        public bool UnlinkBaseRates => BaseRates || Both;

        public bool UnlinkSellRates => SellRates || Both;

        public void Unlink() => TryClose(true);

        public void Cancel() => TryClose(false);

        /// <summary>
        /// Checking one choice clears the others; unchecking leaves the choice as it is.
        /// </summary>
        private void Choose(bool value, ref bool field)
        {
            if (!value)
            {
                return;
            }

            _baseRates = _sellRates = _both = false;
            field = true;
            NotifyOfPropertyChange(nameof(BaseRates));
            NotifyOfPropertyChange(nameof(SellRates));
            NotifyOfPropertyChange(nameof(Both));
            NotifyOfPropertyChange(nameof(UnlinkBaseRates));
            NotifyOfPropertyChange(nameof(UnlinkSellRates));
        }
    }
}
