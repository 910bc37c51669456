/*
 * Updates the Factors field of carbon profiles as one undoable operation. Each item gets a request
 * carrying its new factor value and an undo request carrying its old one, paired with the items by
 * array index. Both are built inside the shared validation wrapper and executed by the operation
 * handler for the lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.UpdateStrategies;

[UpdateStrategy(CarbonProfileField.Factors)]
public sealed class UpdateFactorsField : UpdateStrategy<CarbonProfileItemViewModel, CarbonProfileField>
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly UpdateCarbonProfileFieldOperation.Factory _updateOperationFactory;

    public UpdateFactorsField(IClientEventBroker clientEventBroker, UpdateCarbonProfileFieldOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CarbonProfileItemViewModel[] items, CarbonProfileField field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            UpdateInternal(lockScope, items, field, values, oldValues);
        });
    }

    /// <summary>
    /// values and oldValues are indexed directly, with no fallback to the item's current factors.
    /// Both must therefore be non-null and at least as long as items.
    /// </summary>
    private void UpdateInternal(Guid lockScope, CarbonProfileItemViewModel[] items, CarbonProfileField field, object[] values, object[] oldValues)
    {
        var requests = items.Select((item, index) =>
        {
            return UpdateCarbonProfileFieldRequestDto.Create(item.Id, field, GetDto(values[index]));
        }).ToArray();

        var undoRequests = items.Select((item, index)
        =>
        {
           return UpdateCarbonProfileFieldRequestDto.Create(item.Id, field, GetDto(oldValues[index]));
        }).ToArray();

        
        var operation = _updateOperationFactory.Invoke(lockScope, requests, undoRequests);
        GetOperationHandler(lockScope).Execute(operation);
    }

    /// <summary>
    /// Each value must be a factor update model. It is converted to a DTO and wrapped in a
    /// one-element array, so each request carries exactly one factor value.
    /// </summary>
    private static object GetDto(object value)
    {
        var factorValue = (CarbonProfileFactorValueUpdateDataModel)value;

        return new[]
        {
        factorValue.ToDto()
        };
    }
    
    /// <summary>
    /// The handler is read right after publishing, so a subscriber must set it while the request is
    /// being published.
    /// </summary>
    private OperationHandler GetOperationHandler(Guid lockScope)
    {
        var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
        _clientEventBroker.PublishClientRequest(operationHandlerRequest);

        return operationHandlerRequest.OperationHandler;
    }
}
