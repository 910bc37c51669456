/*
 * Reparents one or more codes as a reversible operation. Instead of a list of per-item requests,
 * it fills two requests, each holding one dictionary that maps a code id to a parent id. One
 * request carries the new parents from values and the other carries the prior parents. Both are
 * passed to the operation factory and executed with the handler obtained for the lock scope.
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

[UpdateStrategy(typeof(CodeFields), CodeFields.ParentId)]
public class UpdateParentIdField : UpdateStrategy<CodeViewModel, CodeFields>
{
    private readonly UpdateCodeParentIdOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateParentIdField(IClientEventBroker clientEventBroker, UpdateCodeParentIdOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CodeViewModel[] items, CodeFields field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            // A single request covers every selected item through its ParentMapping dictionary.
            var codeRequest = new UpdateCodeParentsIdRequestDto { ParentMapping = new Dictionary<Guid, Guid>() };

            var codeInverseRequest = new UpdateCodeParentsIdRequestDto { ParentMapping = new Dictionary<Guid, Guid>() };

            // Every pass overwrites CodeSetId, so each request ends up with the last item's code
            // set only.
            for (var i = 0; i < items.Count(); i++)
            {
                codeRequest.CodeSetId = items[i].CodeSetId;
                // Indexer assignment means a repeated id keeps its last value instead of throwing.
                // The (Guid) cast unboxes, so each oldValues element must be a boxed Guid; with
                // oldValues null, the item's current ParentId is used.
                codeRequest.ParentMapping[items[i].Id] = oldValues is null ? items[i].ParentId : (Guid)oldValues[i];

                codeInverseRequest.CodeSetId = items[i].CodeSetId;
                // The same unboxing rule applies to values: each element must be a boxed Guid.
                codeInverseRequest.ParentMapping[items[i].Id] = (Guid)values[i];
            }

            var operationRequest = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(operationRequest, true);

            // The new mapping is passed first and the prior mapping second; the fourth argument is
            // passed as null.
            var operation = _updateOperationFactory.Invoke(lockScope, codeInverseRequest, codeRequest, null);
            operationRequest.OperationHandler.Execute(operation);
        });
    }

}
