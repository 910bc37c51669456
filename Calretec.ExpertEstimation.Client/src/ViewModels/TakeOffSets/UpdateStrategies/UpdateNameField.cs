/*
 * Update strategy registered for the Name field of TakeOffSetFields. Inside
 * ValidateAndUpdate.Execute, it publishes an OperationHandlerClientRequest to obtain an operation
 * handler for the lock scope. It then builds one rename request and one undo request per item,
 * creates an UpdateTakeOffSetNameOperation and runs it through that handler.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.UpdateStrategies
{
    [UpdateStrategy(typeof(TakeOffSetFields), TakeOffSetFields.Name)]
    public class UpdateNameField : UpdateStrategy<TakeOffSetItemViewModel, TakeOffSetFields>
    {
        private readonly UpdateTakeOffSetNameOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateNameField(
            IClientEventBroker clientEventBroker,
            UpdateTakeOffSetNameOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, TakeOffSetItemViewModel[] items, TakeOffSetFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var handlerClientRequest = new OperationHandlerClientRequest(lockScope);
                // The request is published before OperationHandler is read further down, since the
                // handler is taken from the published request object.
                _clientEventBroker.PublishClientRequest(handlerClientRequest, true);

                // Values match items by index, so values[i] is the new name of items[i], and each
                // value is cast to string.
                var updateRequests = items
                    .Select((item, index) => new UpdateTakeOffSetNameRequest(item.Id, (string) values[index]));

                // Uses oldValues[i] when oldValues is given, otherwise the item's current Name.
                // These queries are evaluated by ToArray below, before the operation runs, so Name
                // still holds the old value.
                var undoUpdateRequests = items
                    .Select((item, index) => new UpdateTakeOffSetNameRequest(item.Id,
                        oldValues != null ? (string) oldValues[index] : items[index].Name));

                var updateOperation = _updateOperationFactory.Invoke(lockScope, updateRequests.ToArray(), undoUpdateRequests.ToArray());

                handlerClientRequest.OperationHandler.Execute(updateOperation);
            });
        }
    }
}
