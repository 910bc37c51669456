/*
 * Turns an edit of the LookupValue field on a selection of code view models into one reversible
 * update, run through an operation handler. Inside ValidateAndUpdate.Execute it first publishes a
 * request for the handler tied to the lock scope. It then projects the items into a list of new
 * lookup values and a list of prior ones, and hands both to the operation factory. Unlike the
 * sibling strategies, it builds the lists with an indexed Select rather than a loop, and it
 * returns before creating an operation when there are no items.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.UpdateStrategies;

[UpdateStrategy(typeof(CodeFields), CodeFields.LookupValue)]
public class UpdateLookUpValueField : UpdateStrategy<CodeViewModel, CodeFields>
{
    private readonly UpdateCodeLookupValueOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateLookUpValueField(IClientEventBroker clientEventBroker, UpdateCodeLookupValueOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CodeViewModel[] items, CodeFields field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            // The handler request goes out before the lists are built and before the empty check,
            // so it is still published when items is empty and nothing gets executed.
            var operationRequest = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(operationRequest, true);

            // The Select overload with an index keeps values aligned with items; for example,
            // items[2] takes values[2].
            var codeLookupValueRequests = items.Select((item, index) => new UpdateCodeLookupValueRequestDto
                                                   {
                                                       Id = item.Id,
                                                       CodeSetId = item.CodeSetId,
                                                       LookupValue = (string)values[index]
                                                   })
                                               .ToList();

            var codeLookupValueInverseRequests = items.Select((item, index) => new UpdateCodeLookupValueRequestDto
                                                          {
                                                              Id = item.Id,
                                                              CodeSetId = item.CodeSetId,
                                                              LookupValue = oldValues is null ? item.LookupValue : (string)oldValues[index]
                                                          })
                                                      .ToList();

            // With an empty items array both lists are empty, so no operation is created or
            // executed.
            if (!codeLookupValueRequests.Any())
                return;

            // The new values are passed first and the prior values second, the same order as the
            // other code field strategies.
            var operation = _updateOperationFactory.Invoke(lockScope, codeLookupValueRequests, codeLookupValueInverseRequests);
            operationRequest.OperationHandler.Execute(operation);
        });
    }

}
