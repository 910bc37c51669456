/*
 * Applies a Name edit to one or more code view models as a reversible operation. Each item
 * produces a request with its new name and a request with the name to restore, matched by Id and
 * CodeSetId. The handler for the lock scope is fetched through the client event broker, and the
 * update operation built from both lists is executed with it, all inside
 * ValidateAndUpdate.Execute.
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

[UpdateStrategy(typeof(CodeFields), CodeFields.Name)]
public class UpdateNameField : UpdateStrategy<CodeViewModel, CodeFields>
{
    private readonly UpdateCodeNameOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateNameField(IClientEventBroker clientEventBroker, UpdateCodeNameOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CodeViewModel[] items, CodeFields field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            var codeRequests = new List<UpdateCodeNameRequestDto>();
            var codeInverseRequests = new List<UpdateCodeNameRequestDto>();

            // Each index i pairs items[i] with values[i] and oldValues[i]. A shorter values or
            // oldValues array throws, as does an element that is not a string or null.
            for (var i = 0; i < items.Count(); i++)
            {
                codeRequests.Add(new UpdateCodeNameRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Name = oldValues is null ? items[i].Name : (string)oldValues[i]
                });
                codeInverseRequests.Add(new UpdateCodeNameRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Name = (string)values[i]
                });
            }
            
            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // Publishing fills in the request so that OperationHandler can be read on the next
            // lines; reading it earlier would find nothing set by the broker.
            _clientEventBroker.PublishClientRequest(operationRequest, true);

            // The first list holds the new names and the second holds the names to restore.
            var operation = _updateOperationFactory.Invoke(lockScope, codeInverseRequests, codeRequests);
            operationRequest.OperationHandler.Execute(operation);
        });
    }
}
