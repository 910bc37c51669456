using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.HelperServices.SubcontractorComparison;
using Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.SubcontractorDetails;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.DistributeLumpSumValue
{
    /// <summary>
    /// Spreads a lump sum over the selected lines of a subcontractor's details screen by the chosen
    /// method (evenly, by quantity, or in proportion to another subcontractor's quoted or
    /// subcontract totals), replacing or adding to their quoted totals. OK writes the new totals to
    /// the lines and tells the details screen (by its scope) that they changed.
    /// </summary>
    public class DistributeLumpSumValueViewModel : PopupViewModel, IDistributeLumpSumValueContext
    {
        private readonly IDistributeLumpSumValueHelperService _distributeLumpSumValueHelperService;
        private readonly SubcontractorDetailsItemViewModel[] _selectedItems;
        private readonly Guid _detailsScope;

        public DistributeLumpSumValueViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IDistributeLumpSumValueHelperService distributeLumpSumValueHelperService, SubcontractorComparisonDataModel comparison,
            SubcontractorDetailsItemViewModel[] selectedItems, Guid detailsScope)
            : base(clientEventBroker, securityProvider)
        {
            _distributeLumpSumValueHelperService = distributeLumpSumValueHelperService;
            _selectedItems = selectedItems ?? Array.Empty<SubcontractorDetailsItemViewModel>();
            _detailsScope = detailsScope;
            DisplayName = "Distribute Lump Sum Value";
            SubcontractorInformationContexts = distributeLumpSumValueHelperService.GenerateSubcontractorInformationContexts(_selectedItems, comparison)
                ?? new List<IDistributeLumpSumValueSubcontractorInformationContext>();
            SelectedSubcontractorId = SubcontractorInformationContexts.FirstOrDefault()?.SubcontractorId;
        }

        public IEnumerable<DistributeLumpSumMethods> DistributeLumpSumMethodsList => Enum.GetValues(typeof(DistributeLumpSumMethods)).Cast<DistributeLumpSumMethods>();

        public DistributeLumpSumMethods DistributeLumpSumMethod { get; set; } = DistributeLumpSumMethods.EvenlyProportion;

        public decimal LumpSumValue { get; set; }

        public bool ReplaceTotals { get; set; } = true;

        /// <summary>
        /// The subcontractors whose totals the proportional methods can follow.
        /// </summary>
        public List<IDistributeLumpSumValueSubcontractorInformationContext> SubcontractorInformationContexts { get; }

        public Guid? SelectedSubcontractorId { get; set; }

        /// <summary>
        /// The selected lines' quantities and quoted totals by schedule item, filled when OK is
        /// pressed; the distribution writes the new totals into them.
        /// </summary>
        public IDictionary<Guid, LumpSumDistributionModel> SubcontractorItemDetailsById { get; } = new Dictionary<Guid, LumpSumDistributionModel>();

        public void OK()
        {
            SubcontractorItemDetailsById.Clear();
            foreach (var item in _selectedItems)
            {
                SubcontractorItemDetailsById[item.Id] = new LumpSumDistributionModel
                {
                    QuotedQuantity = item.ResolvedQuantity,
                    QuotedTotal = item.QuotedTotal
                };
            }

            _distributeLumpSumValueHelperService.DistributeLumpSum(this);

            foreach (var item in _selectedItems)
            {
                item.QuotedTotal = SubcontractorItemDetailsById[item.Id].QuotedTotal;
            }

            ClientEventBroker.PublishClientMessage(new DistributeLumpSumValueChangeClientMessage(_detailsScope));
            TryClose(true);
        }

        public void Cancel() => TryClose(false);
    }
}
