/*
 * Applies a Unit edit to one or more code view models as a reversible operation. Each item yields
 * one request with the new unit and one with the unit to restore, built in item order so both
 * lists line up by index. An operation handler for the lock scope is obtained through the client
 * event broker and executes the update operation, inside ValidateAndUpdate.Execute for the items.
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

[UpdateStrategy(typeof(CodeFields), CodeFields.Unit)]
public class UpdateUnitField: UpdateStrategy<CodeViewModel, CodeFields>
{
    private readonly UpdateCodeUnitOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateUnitField(IClientEventBroker clientEventBroker, UpdateCodeUnitOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CodeViewModel[] items, CodeFields field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            var codeRequests = new List<UpdateCodeUnitRequestDto>();
            var codeInverseRequests = new List<UpdateCodeUnitRequestDto>();

            // Every array read here uses index i of items, so values and oldValues need matching
            // lengths, and their elements must be strings or null.
            for (var i = 0; i < items.Count(); i++)
            {
                codeRequests.Add(new UpdateCodeUnitRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Unit = oldValues is null ? items[i].Unit : (string)oldValues[i]
                });
                codeInverseRequests.Add(new UpdateCodeUnitRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Unit = (string)values[i]
                });
            }

            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // The handler is read from the request after this call, so the publish has to happen
            // first.
            _clientEventBroker.PublishClientRequest(operationRequest, true);

            // The list of new units is passed first and the list of units to restore second.
            var operation = _updateOperationFactory.Invoke(lockScope, codeInverseRequests, codeRequests);
            operationRequest.OperationHandler.Execute(operation);
        });
    }
}
