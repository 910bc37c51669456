/*
 * Creates and assigns quotation resources from direct cost schedule items dragged within the
 * current project, for a Set drop. The dragged line numbers pick the live items from the direct
 * cost schedule provider, and the injected factory wraps each one. A client request fetches the
 * quotation comparison for its ID. An auto-create-and-assign operation then runs under the drop's
 * lock scope. After a successful run, an information alert appears when any chosen item's cost
 * estimate already names a resource.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationComparisons.Details;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Client.Properties;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.DragDropStrategies
{
    /// <summary>
    /// Registered for the direct cost schedule item format with the Set operation, whereas the
    /// overhead strategy above handles Insert.
    /// </summary>
    [DragDropStrategy(DragDropDataFormats.DirectCostScheduleItem, DropOperation.Set)]
    public class DropSetDirectCostScheduleItemFromCurrentProject : DragDropStrategy<DropData<QuotationResourceViewModel, DirectCostScheduleDragDropData>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly ILockManager _lockManager;
        private readonly IQuotationCommandService _quotationCommandService;

        /// <summary>
        /// Wraps provider items into the selectable items that the operation takes.
        /// </summary>
        private readonly SelectItemViewModel<DirectCostScheduleItemDataModel>.ItemFactory _directCostScheduleSelectItemFactory;

        public DropSetDirectCostScheduleItemFromCurrentProject(IClientEventBroker clientEventBroker,
            IDirectCostScheduleProvider directCostScheduleProvider,
            ILockManager lockManager,
            IQuotationCommandService quotationCommandService,
            SelectItemViewModel<DirectCostScheduleItemDataModel>.ItemFactory directCostScheduleSelectItemFactory)
        {
            _clientEventBroker = clientEventBroker;
            _directCostScheduleProvider = directCostScheduleProvider;
            _lockManager = lockManager;
            _quotationCommandService = quotationCommandService;
            _directCostScheduleSelectItemFactory = directCostScheduleSelectItemFactory;
        }

        public override void HandleDroppedData(Guid lockScope, DropData<QuotationResourceViewModel, DirectCostScheduleDragDropData> dropData)
        {
            // Matching is by line number against the provider's items, so the result follows
            // provider order and leaves out dragged lines the provider lacks.
            var includedCostScheduleItems = _directCostScheduleProvider.Items
                .Where(i => dropData.SourceData.DirectCostScheduleClipboardModel.CostScheduleItems
                    .Select(item => item.LineNumber).ToArray().Contains(i.LineNumber)).ToArray();

            var includedSelectItems = includedCostScheduleItems.Select(i => _directCostScheduleSelectItemFactory(i, true)).ToArray();

            var getQuotationComparisonCommunicator = new GetQuotationComparisonClientRequest(lockScope);
            // Model is read right after publishing, so the request has to be answered during this
            // call.
            _clientEventBroker.PublishClientRequest(getQuotationComparisonCommunicator, true);

            // The drop line number is passed as it is, with no clamp against a resource count.
            // Direct items go in the direct slot, the overhead slot gets an empty array, and the
            // flag is false where the overhead insert passes true.
            var operation = new AutoCreateAndAssignResourceDirectOperation(lockScope,
                getQuotationComparisonCommunicator.Model.Id,
                dropData.InsertAtLineNumber, includedSelectItems, Array.Empty<SelectItemViewModel<OverheadCostScheduleItemDataModel>>(), _lockManager, false, _quotationCommandService);

            var executed = operation.Execute();

            if (executed)
            {
                // No alert when the operation reports failure, or when no included item has a cost
                // estimate line with a resource ID.
                if (includedCostScheduleItems.Any(i => i.CostEstimateSummary.CostEstimateLineSummaries.Any(cels => cels.ResourceId.HasValue)))
                {
                    Alert.OfInformation(Properties.Resources.AutoCreateResource, Properties.Resources.AutoCreateResourceWithCostEstimate);
                }
            }
        }
    }
}
