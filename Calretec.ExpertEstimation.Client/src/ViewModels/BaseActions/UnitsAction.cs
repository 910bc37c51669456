using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// One check item of UnitsParentActionBase: shows or hides the quantity (or rate) summary
    /// column of one resource unit in the grid of its scope.
    /// </summary>
    public class UnitsAction : DirectActionBase, ICheckButtonAction
    {
        public delegate UnitsAction Factory(string unit, bool isRate);

        private readonly IClientEventBroker _clientEventBroker;
        private bool _isChecked;

        public UnitsAction(string unit, bool isRate, IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            Unit = unit;
            IsRate = isRate;
            _clientEventBroker = clientEventBroker;
        }

        public string Unit { get; }

        public bool IsRate { get; }

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value)
                {
                    return;
                }

                _isChecked = value;
                NotifyOfPropertyChange();
                PublishToggle();
            }
        }

        /// <summary>
        /// The check box has already set IsChecked; running the action shows the column state again.
        /// </summary>
        public override void OnExecute() => PublishToggle();

        private void PublishToggle()
        {
            _clientEventBroker.PublishClientMessage(new ToggleUnitQuantitySummaryColumnScopedClientMessage(LockScope, Unit, IsRate, _isChecked));
        }
    }
}
