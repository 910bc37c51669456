using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// One check item of CarbonFactorParentActionBase: shows or hides the column of one carbon
    /// factor (or of a group total or the carbon total) in the grid of its scope.
    /// </summary>
    public class FactorAction : DirectActionBase, ICheckButtonAction, IHaveIdAndName
    {
        public delegate FactorAction Factory(Guid id, string name, bool calculatedTotalColumn);

        private readonly IClientEventBroker _clientEventBroker;
        private bool _isChecked;

        public FactorAction(Guid id, string name, bool calculatedTotalColumn, IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            Id = id;
            Name = name;
            CalculatedTotalColumn = calculatedTotalColumn;
            _clientEventBroker = clientEventBroker;
        }

        public Guid Id { get; }

        public string Name { get; }

        /// <summary>
        /// Whether the column is a calculated total (a group total or the carbon total) rather than one factor.
        /// </summary>
        public bool CalculatedTotalColumn { get; }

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
        /// Caption and column name of the total of one factor grouping.
        /// </summary>
        public static string GetCarbonFactorGroupTotalHeading(string grouping) => $"{grouping} Total";

        /// <summary>
        /// The check box has already set IsChecked; running the action shows the column state again.
        /// </summary>
        public override void OnExecute() => PublishToggle();

        private void PublishToggle()
        {
            _clientEventBroker.PublishClientMessage(new ToggleFactorSummaryColumnScopedClientMessage(LockScope,
                CarbonFactorDataModel.CreateForRibbon(Id, Name), _isChecked));
        }
    }
}
