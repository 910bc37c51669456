/*
 * Handles edits to the EstimateRepresents field of direct cost schedule items. For each item it
 * builds a request carrying the new value and a second request carrying the prior value. It then
 * publishes a request on the event broker to get an operation handler for the lock scope, and runs
 * an operation built from both lists.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.CostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.UpdateStrategies;

[UpdateStrategy(typeof(DirectCostScheduleItemFields), DirectCostScheduleItemFields.EstimateRepresents)]
public sealed class UpdateRepresentsField : UpdateStrategy<DirectCostScheduleItemViewModel, DirectCostScheduleItemFields>
{
    private readonly UpdateCostScheduleItemRepresentsOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateRepresentsField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemRepresentsOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, DirectCostScheduleItemViewModel[] items, DirectCostScheduleItemFields field, object[] values, object[] oldValues)
    {
        // Values pair with items by index, so an empty, missing or different-length values array
        // ends the call before any request is published or operation is run.
        if (items is null || items.Length == 0 || values is null || values.Length != items.Length)
        {
            return;
        }

        var backupRequests = new List<UpdateCostScheduleItemRepresentsRequestDto>();
        var updateRequests = new List<UpdateCostScheduleItemRepresentsRequestDto>();
        for (int i = 0; i < items.Length; i++)
        {
            DirectCostScheduleItemViewModel item = items[i];

            // Each entry of values must unbox to EstimateRepresents; another type makes this cast
            // throw partway through the loop.
            updateRequests.Add(new UpdateCostScheduleItemRepresentsRequestDto
            {
                Id = item.Id,
                EstimateRepresents = (Enums.EstimateRepresents)values[i],
            });
            // The backup is the old value the caller passes in (the grid has already written the
            // new one to the row); without one, the item's current value.
            backupRequests.Add(new UpdateCostScheduleItemRepresentsRequestDto
            {
                Id = item.Id,
                EstimateRepresents = (Enums.EstimateRepresents)(oldValues?[i] ?? item.EstimateRepresents),
            });
        }

        var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
        // Publishing is how OperationHandler gets set on this request object, and the next call
        // reads it, so a subscriber must fill it during this publish.
        _clientEventBroker.PublishClientRequest(operationHandlerRequest, true);

        // Both lists share the order of items, so entry i of each refers to the same Id.
        UpdateCostScheduleItemRepresentsOperation? operation = _updateOperationFactory.Invoke(lockScope, updateRequests, backupRequests);
        operationHandlerRequest.OperationHandler.Execute(operation);
    }
}
