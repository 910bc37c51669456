/*
 * A one-shot dialog. Apply reads the comparison from the comparison provider and the current items
 * from the direct cost schedule provider. It builds one creation DTO for each comparison item that
 * has a schedule item. The DTOs go to the server in a single UpdateComparisonItems call, made only
 * when at least one quantity differs. The dialog closes with true only when that call was made.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;

namespace Calretec.ExpertEstimation.Client.ViewModels.SubcontractorComparison.ComparisonDetails
{
    /// <summary>
    /// Applies the direct cost schedule's current quantities to the items of a subcontractor
    /// comparison whose quantity differs, optionally prorating the quoted totals to the new
    /// quantities.
    /// </summary>
    public class ApplyQuantitiesViewModel : PopupViewModel
    {
        private readonly ISubcontractorComparisonProvider _subcontractorComparisonProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly ISubcontractorComparisonCommandService _subcontractorComparisonCommandService;
        private readonly Guid _subcontractorComparisonId;

        public ApplyQuantitiesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISubcontractorComparisonProvider subcontractorComparisonProvider, IDirectCostScheduleProvider directCostScheduleProvider,
            ISubcontractorComparisonCommandService subcontractorComparisonCommandService, Guid subcontractorComparisonId)
            : base(clientEventBroker, securityProvider)
        {
            _subcontractorComparisonProvider = subcontractorComparisonProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
            _subcontractorComparisonCommandService = subcontractorComparisonCommandService;
            _subcontractorComparisonId = subcontractorComparisonId;
            DisplayName = "Apply Quantities";
        }

        /// <summary>
        /// When true, only items whose quantity changed are flagged for prorating; unchanged items
        /// never are.
        /// </summary>
        public bool ApplyProrata { get; set; }

        /// <summary>
        /// Sends every item of the comparison, those whose schedule quantity changed with the new
        /// quantity; nothing is sent when no quantity changed.
        /// </summary>
        public void Apply()
        {
            if (!_subcontractorComparisonProvider.TryGetComparison(_subcontractorComparisonId, out var comparison))
            {
                // If the comparison can no longer be found, the dialog closes with false and sends
                // nothing.
                TryClose(false);
                return;
            }

            var scheduleItemsById = _directCostScheduleProvider.ItemsById;
            var changed = false;
            // Items whose CostScheduleItemId is missing from ItemsById are left out of the
            // request.
            var items = comparison.Items
                .Where(item => scheduleItemsById.ContainsKey(item.CostScheduleItemId))
                .Select(item =>
                {
                    var scheduleItem = scheduleItemsById[item.CostScheduleItemId];
                    // A null schedule quantity keeps the item's own quantity, so the item counts
                    // as unchanged. Example: schedule 12 and item 10 gives 12 and changed;
                    // schedule null and item 10 gives 10 and unchanged.
                    var quantity = scheduleItem.Quantity ?? item.Quantity;
                    var quantityChanged = quantity != item.Quantity;
                    // changed is set inside the Select lambda, so it is correct only after ToArray
                    // has run the query. Reading it before enumeration would give false.
                    changed |= quantityChanged;
                    // The label is "ItemNumber Description" trimmed, so an empty item number
                    // leaves no leading space. The final argument is the prorate flag.
                    return new SubcontractorComparisonCreationItemDto(item.CostScheduleItemId,
                        $"{scheduleItem.ItemNumber} {scheduleItem.Description}".Trim(), quantity, item.EstimatedQuantity,
                        quantityChanged && ApplyProrata);
                })
                .ToArray();

            if (changed)
            {
                _subcontractorComparisonCommandService.UpdateComparisonItems(new UpdateComparisonItemsRequest
                {
                    SubcontractorComparisonId = _subcontractorComparisonId,
                    ComparisonItems = items
                });
            }

            // The result is true only when an update was sent, so the caller can tell whether
            // anything changed.
            TryClose(changed);
        }
    }
}
