/*
 * Handles an insert-drop of direct cost schedule lines onto the quotation comparison resources.
 * Dragged lines are matched against the provider's items and wrapped as selectable item view
 * models. The client event broker is then asked for the comparison's current resource count and
 * its model, both under the same lock scope. The drop position is turned into an insert index, and
 * an auto-create-and-assign operation runs. After a successful run, an information alert is shown
 * when a dropped line already had cost estimate lines with a resource.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationComparisons.Details;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.DragDropStrategies;

/// <summary>
/// Inserts direct cost schedule lines from the current project as auto-created resources in the
/// quotation comparison.
/// </summary>
[DragDropStrategy(DragDropDataFormats.DirectCostScheduleItem, DropOperation.Insert)]
public class DropInsertDirectCostScheduleItemFromCurrentProject : DragDropStrategy<DropData<QuotationResourceViewModel, DirectCostScheduleDragDropData>>
{
    private readonly IClientEventBroker                                                _clientEventBroker;
    private readonly IDirectCostScheduleProvider                                       _directCostScheduleProvider;
    private readonly ILockManager                                                      _lockManager;
    private readonly IQuotationCommandService                                          _quotationCommandService;
    /// <summary>
    /// Builds the selectable item view model for a direct cost schedule item; this class always
    /// calls it with true as the second argument.
    /// </summary>
    private readonly SelectItemViewModel<DirectCostScheduleItemDataModel>.ItemFactory  _directCostScheduleSelectItemFactory;

    public DropInsertDirectCostScheduleItemFromCurrentProject(IClientEventBroker clientEventBroker, IDirectCostScheduleProvider directCostScheduleProvider, ILockManager lockManager, IQuotationCommandService quotationCommandService, SelectItemViewModel<DirectCostScheduleItemDataModel>.ItemFactory directCostScheduleSelectItemFactory)
    {
        _clientEventBroker              = clientEventBroker;
        _directCostScheduleProvider     = directCostScheduleProvider;
        _lockManager                    = lockManager;
        _quotationCommandService        = quotationCommandService;
        _directCostScheduleSelectItemFactory = directCostScheduleSelectItemFactory;
    }

    /// <summary>
    /// The lockScope is passed unchanged to both broker requests and to the operation, so all three
    /// work under one scope.
    /// </summary>
    public override void HandleDroppedData(Guid lockScope, DropData<QuotationResourceViewModel, DirectCostScheduleDragDropData> dropData)
    {
        // Lines are matched by LineNumber. Dragged line numbers that are missing from the provider
        // are dropped without notice.
        var directCostScheduleItems = _directCostScheduleProvider.Items
            .Where(i => dropData.SourceData.DirectCostScheduleClipboardModel.CostScheduleItems.Select(x => x.LineNumber).ToArray().Contains(i.LineNumber)).ToArray();
            
        // The order follows the provider's Items, not the drag order, because the Where above
        // filters the provider's sequence.
        var directCostScheduleItemViewModels = directCostScheduleItems
            .Select(i => _directCostScheduleSelectItemFactory(i, true)).ToArray();

        var getQuotationComparisonResourceCountRequest = new GetQuotationComparisonResourceCountClientRequest(lockScope);
        // Count, and Model below, are read right after publishing, so this relies on the request
        // being answered during the call.
        _clientEventBroker.PublishClientRequest(getQuotationComparisonResourceCountRequest, true);

        // Only the Id of the returned Model is used, as the comparison the new resources are
        // assigned to.
        var getQuotationComparisonClientRequest = new GetQuotationComparisonClientRequest(lockScope);
        _clientEventBroker.PublishClientRequest(getQuotationComparisonClientRequest, true);

        // A drop position past the end is clamped to the resource count, which appends; otherwise
        // one is subtracted. With a count of 5, a drop at 3 gives 2 and a drop at 9 gives 5. A
        // drop at 6 gives 5 on either branch.
        int insertAtLineNumber = dropData.InsertAtLineNumber > getQuotationComparisonResourceCountRequest.Count
            ? getQuotationComparisonResourceCountRequest.Count
            : dropData.InsertAtLineNumber - 1;

        // The overhead list is empty because this strategy only carries direct cost lines.
        var operation = new AutoCreateAndAssignResourceDirectOperation(lockScope, getQuotationComparisonClientRequest.Model.Id, insertAtLineNumber, directCostScheduleItemViewModels, Array.Empty<SelectItemViewModel<OverheadCostScheduleItemDataModel>>(), _lockManager, true, _quotationCommandService);
        // On a false result the method does nothing more: no alert is shown and nothing is undone
        // here.
        var operationResult = operation.Execute();
        if (operationResult)
        {
            // The alert is shown only after a successful operation, and only when a dropped line
            // already has cost estimate lines with a resource.
            if (directCostScheduleItems.Any(i => i.CostEstimateSummary.CostEstimateLineSummaries.Any(cels => cels.ResourceId.HasValue)))
            {
                // Both the title and the message come from the project's resource strings.
                Alert.OfInformation(Properties.Resources.AutoCreateResource, Properties.Resources.AutoCreateResourceWithCostEstimate);
            }
        }
    }
}
