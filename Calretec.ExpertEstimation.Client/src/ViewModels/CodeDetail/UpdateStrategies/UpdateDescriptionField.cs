/*
 * Applies an edit of the Description field to one or more code view models as a single reversible
 * operation. For every item it builds two parallel request lists: one carries the new description
 * from values, the other the description to restore. It then obtains an operation handler for the
 * lock scope through the client event broker and executes the update operation with it. All of
 * this runs inside ValidateAndUpdate.Execute for the given items.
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

/// <summary>
/// The attribute ties this strategy to the Description member of CodeFields.
/// </summary>
[UpdateStrategy(typeof(CodeFields), CodeFields.Description)]
public class UpdateDescriptionField: UpdateStrategy<CodeViewModel, CodeFields>
{
    private readonly UpdateCodeDescriptionOperation.Factory _updateOperationFactory;
    private readonly IClientEventBroker _clientEventBroker;

    public UpdateDescriptionField(IClientEventBroker clientEventBroker, UpdateCodeDescriptionOperation.Factory updateOperationFactory)
    {
        _clientEventBroker = clientEventBroker;
        _updateOperationFactory = updateOperationFactory;
    }

    public override void Update(Guid lockScope, CodeViewModel[] items, CodeFields field, object[] values, object[] oldValues)
    {
        ValidateAndUpdate.Execute(items, () =>
        {
            var codeRequests = new List<UpdateCodeDescriptionRequestDto>();
            var codeInverseRequests = new List<UpdateCodeDescriptionRequestDto>();

            // values and oldValues are indexed in step with items, so each needs at least
            // items.Length entries. A non-string element makes the string cast throw.
            for (var i = 0; i < items.Count(); i++)
            {
                codeRequests.Add(new UpdateCodeDescriptionRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Description = oldValues is null ? items[i].Description : (string)oldValues[i]
                });
                codeInverseRequests.Add(new UpdateCodeDescriptionRequestDto()
                {
                    Id = items[i].Id,
                    CodeSetId = items[i].CodeSetId,
                    Description = (string)values[i]
                });
            }

            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // This must come before reading OperationHandler below, because the handler is taken
            // from this request object once the broker returns.
            _clientEventBroker.PublishClientRequest(operationRequest, true);

            // codeInverseRequests, holding the new values, is passed first, and codeRequests,
            // holding the prior values, second.
            var operation = _updateOperationFactory.Invoke(lockScope, codeInverseRequests, codeRequests);
            operationRequest.OperationHandler.Execute(operation);
        });
    }
}
