/*
 * Updates the descriptions of one or more matrices inside a validation wrapper. It publishes a
 * request to get an operation handler for the lock scope, pairs each matrix Id with its new and
 * old description, and runs an update operation made by the injected factory on that handler.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.UpdateStrategies
{
    [UpdateStrategy(typeof(MatrixFields), MatrixFields.Description)]
    public class UpdateDescriptionField : UpdateStrategy<MatrixViewModel, MatrixFields>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly UpdateMatrixDescriptionOperation.Factory _updateOperationFactory;

        public UpdateDescriptionField(IClientEventBroker clientEventBroker, UpdateMatrixDescriptionOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(System.Guid lockScope, MatrixViewModel[] items, MatrixFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                OperationHandlerClientRequest operationRequest = new OperationHandlerClientRequest(lockScope);
                // The handler is read from this request further down, so it must be set while the
                // request is published.
                _clientEventBroker.PublishClientRequest(operationRequest, true);

                // Values are matched to items by position, so values needs at least items.Length
                // entries, each cast to string.
                var data = items.Select((item, index) => new UpdateMatrixDescriptionRequestDto(item.Id, (string)values[index]));
                // With no oldValues array, each item's current Description serves as its old
                // value.
                var oldData = items.Select((item, index) => new UpdateMatrixDescriptionRequestDto(item.Id, oldValues != null ? (string)oldValues[index] : item.Description));

                var operation = _updateOperationFactory(lockScope, data.ToArray(), oldData.ToArray());

                operationRequest.OperationHandler.Execute(operation);
            });
        }
    }
}
