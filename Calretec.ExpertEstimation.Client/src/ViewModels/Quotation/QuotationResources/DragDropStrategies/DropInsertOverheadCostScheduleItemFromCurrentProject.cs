/*
 * Turns overhead cost schedule items dragged within the current project into quotation resources
 * inserted at the drop position. The dragged line numbers select the live items from the overhead
 * cost schedule provider, and the injected select-item factory wraps each one. Two client requests
 * then fetch the current resource count and the quotation comparison. These feed an
 * auto-create-and-assign operation that runs under the drop's lock scope. After a successful run,
 * an information alert appears when any chosen item's cost estimate already refers to a resource.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationComparisons.Details;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Client.Properties;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.DragDropStrategies
{
    /// <summary>
    /// The attribute ties this strategy to the overhead cost schedule item format with the Insert
    /// operation, and the generic argument fixes a quotation resource as the drop target.
    /// </summary>
    [DragDropStrategy(DragDropDataFormats.OverheadCostScheduleItem, DropOperation.Insert)]
    public class DropInsertOverheadCostScheduleItemFromCurrentProject : DragDropStrategy<DropData<QuotationResourceViewModel, OverheadCostScheduleDragDropData>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        private readonly ILockManager _lockManager;
        private readonly IQuotationCommandService _quotationCommandService;

        /// <summary>
        /// Wraps provider items into the selectable items that the operation takes.
        /// </summary>
        private readonly SelectItemViewModel<OverheadCostScheduleItemDataModel>.ItemFactory _overheadCostScheduleSelectItemFactory;

        public DropInsertOverheadCostScheduleItemFromCurrentProject(IClientEventBroker clientEventBroker,
            ISubcontractorComparisonProvider subcontractorComparisonProvider,
            IUserSettingsProvider userSettingsProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            ILockManager lockManager,
            IQuotationCommandService quotationCommandService,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            ICostScheduleItemPropertyReferencer<OverheadCostScheduleItemDataModel> propertyReferencer,
            SelectItemViewModel<OverheadCostScheduleItemDataModel>.ItemFactory overheadCostScheduleSelectItemFactory)
        {
            _clientEventBroker = clientEventBroker;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            _lockManager = lockManager;
            _quotationCommandService = quotationCommandService;
            _overheadCostScheduleSelectItemFactory = overheadCostScheduleSelectItemFactory;
        }

        public override void HandleDroppedData(Guid lockScope, DropData<QuotationResourceViewModel, OverheadCostScheduleDragDropData> dropData)
        {
            // Items come from the provider, not from the clipboard copy, and are matched on line
            // number, so dragged lines missing from the provider are left out and the result keeps
            // provider order.
            var includedCostScheduleItems = _overheadCostScheduleProvider.Items
                .Where(i => dropData.SourceData.OverheadCostScheduleClipboardModel.CostScheduleItems
                    .Select(item => item.LineNumber).ToArray().Contains(i.LineNumber)).ToArray();

            var includedSelectItems = includedCostScheduleItems.Select(i => _overheadCostScheduleSelectItemFactory(i, true)).ToArray();

            var countCommunicator = new GetQuotationComparisonResourceCountClientRequest(lockScope);
            // Count is read right after publishing, so this relies on the request being answered
            // within the call, and it has to run before insertAt is worked out.
            _clientEventBroker.PublishClientRequest(countCommunicator, true);

            var getQuotationComparisonCommunicator = new GetQuotationComparisonClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(getQuotationComparisonCommunicator, true);

            var insertAt = dropData.InsertAtLineNumber > countCommunicator.Count ? countCommunicator.Count : checked(dropData.InsertAtLineNumber - 1);

            var operation = new AutoCreateAndAssignResourceDirectOperation(lockScope,
                getQuotationComparisonCommunicator.Model.Id,
                insertAt, Array.Empty<SelectItemViewModel<DirectCostScheduleItemDataModel>>(), includedSelectItems, _lockManager, true, _quotationCommandService);

            var executed = operation.Execute();

            if (executed)
            {
                // The alert needs both a successful run and at least one included item whose cost
                // estimate lines carry a resource ID, so with no included items it never shows.
                if (includedCostScheduleItems.Any(i => i.CostEstimateSummary.CostEstimateLineSummaries.Any(cels => cels.ResourceId.HasValue)))
                {
                    Alert.OfInformation(Properties.Resources.AutoCreateResource, Properties.Resources.AutoCreateResourceWithCostEstimate);
                }
            }
        }
    }
}
