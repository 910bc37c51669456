/*
 * Applies a reference-name edit to a batch of take-off set items as one operation. Inside the
 * validation wrapper, it publishes a request to obtain an operation handler for the lock scope,
 * builds matching new and old rename requests for each item by position, and runs the resulting
 * operation through that handler.
 */
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.UpdateStrategies {
    [UpdateStrategy(typeof(TakeOffSetFields), TakeOffSetFields.ReferenceName)]
    public class UpdateReferenceNameField : UpdateStrategy<TakeOffSetItemViewModel, TakeOffSetFields> {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly UpdateTakeOffSetReferenceNameOperation.Factory _updateOperationFactory;

        public UpdateReferenceNameField(IClientEventBroker clientEventBroker, UpdateTakeOffSetReferenceNameOperation.Factory updateOperationFactory) {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, TakeOffSetItemViewModel[] items, TakeOffSetFields field, object[] values, object[] oldValues) {
            ValidateAndUpdate.Execute(items, () => {
                var operationHandlerClientRequest = new OperationHandlerClientRequest(lockScope);
                // The handler is read from this same request object after publishing, so this call
                // must come before the Execute call below.
                _clientEventBroker.PublishClientRequest(operationHandlerClientRequest, true);
                // values and oldValues are indexed by item position, so each must be at least as
                // long as items. Each entry must be a string or null, or the cast throws.
                var updateRequests = items.Select((item, index) => new UpdateTakeOffSetReferenceNameRequest(item.Id, (string)values[index]));
                // With no oldValues, each item's ReferenceName is captured as the value to restore on undo.
                var oldUpdateRequests = items.Select((item, index) => new UpdateTakeOffSetReferenceNameRequest(item.Id, oldValues != null ? (string)oldValues[index] : items[index].ReferenceName));
                // ToArray runs both lazy queries here, so current names are captured before the
                // operation executes.
                var operation = _updateOperationFactory(lockScope, updateRequests.ToArray(), oldUpdateRequests.ToArray());
                operationHandlerClientRequest.OperationHandler.Execute(operation);
            });
        }
    }
}
