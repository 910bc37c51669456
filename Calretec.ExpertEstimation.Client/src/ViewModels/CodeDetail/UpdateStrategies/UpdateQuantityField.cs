/*
 * Applies a Quantity edit to one or more code view models as a reversible operation. For each item
 * it records the new decimal quantity and the one to restore, in two lists kept in item order. It
 * then asks the client event broker for an operation handler in the given lock scope and executes
 * the resulting update operation, all inside ValidateAndUpdate.Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.UpdateStrategies;

[UpdateStrategy(typeof(CodeFields), CodeFields.Quantity)]
public class UpdateQuantityField : UpdateStrategy<CodeViewModel, CodeFields>
{
    private readonly UpdateCodeQuantityOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateQuantityField(IClientEventBroker clientEventBroker, UpdateCodeQuantityOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CodeViewModel[] items, CodeFields field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            var codeRequests = new List<UpdateCodeQuantityRequestDto>();
            var codeInverseRequests = new List<UpdateCodeQuantityRequestDto>();

            // values and oldValues must be at least as long as items, because they are read by the
            // same index.
            for (var i = 0; i < items.Count(); i++)
            {
                codeRequests.Add(new UpdateCodeQuantityRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Quantity = oldValues is null ? items[i].Quantity : (decimal)oldValues[i]
                });
                codeInverseRequests.Add(new UpdateCodeQuantityRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Quantity = (decimal)values[i]
                });
            }

            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // This runs after both lists are complete, so a cast failure above stops the update
            // before any handler is requested.
            _clientEventBroker.PublishClientRequest(operationRequest, true);

            // The new quantities go first and the quantities to restore second.
            var operation = _updateOperationFactory.Invoke(lockScope, codeInverseRequests, codeRequests);
            operationRequest.OperationHandler.Execute(operation);
        });
    }
}
