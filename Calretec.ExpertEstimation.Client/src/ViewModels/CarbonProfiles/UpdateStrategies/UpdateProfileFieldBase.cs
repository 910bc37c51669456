/*
 * Holds the update logic shared by the plain carbon profile field strategies. Inside the
 * validation wrapper, Update builds one update and one undo request per item by index. It wraps
 * both arrays in a single field update operation and executes it with the handler found for the
 * lock scope. Subclasses decide only what the undo request restores.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.UpdateStrategies;

public abstract class UpdateProfileFieldBase : UpdateStrategy<CarbonProfileItemViewModel, CarbonProfileField>
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly UpdateCarbonProfileFieldOperation.Factory _updateOperationFactory;

    protected UpdateProfileFieldBase(IClientEventBroker clientEventBroker, UpdateCarbonProfileFieldOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope,
        CarbonProfileItemViewModel[] items,
        CarbonProfileField field,
        object[] values,
        object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            var requests = items.Select((item, index) =>
            {
                // New values pass through unchanged, so values needs at least one entry per item.
                return UpdateCarbonProfileFieldRequestDto.Create(item.Id, field, values[index]);
            }).ToArray();

            var undoRequests = items.Select((item, index) =>
            {
                // Every undo value comes from the subclass hook, which may receive a null
                // oldValues array.
                return UpdateCarbonProfileFieldRequestDto.Create(item.Id, field, GetOldValue(items, oldValues, index));
            }).ToArray();
            
            var operation = _updateOperationFactory.Invoke(lockScope, requests, undoRequests);
            GetOperationHandler(lockScope).Execute(operation);
        });
    }

    /// <summary>
    /// Returns the value undo restores for items[index]. Implementations must cope with oldValues
    /// being null.
    /// </summary>
    protected abstract object GetOldValue(CarbonProfileItemViewModel[] items, object[] oldValues, int index);

    /// <summary>
    /// Publishing the request is how the handler for the lock scope is found, so it is read right
    /// after the publish call.
    /// </summary>
    private OperationHandler GetOperationHandler(Guid lockScope)
    {
        var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
        _clientEventBroker.PublishClientRequest(operationHandlerRequest);

        return operationHandlerRequest.OperationHandler;
    }
}
