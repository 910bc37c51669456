/*
 * Applies a batch edit of the MatrixItemIdentifier field of cost estimate lines as one update
 * operation under a lock scope. The changes are collected in a builder inside a callback passed to
 * ValidateAndUpdate.Execute. If any change is recorded, the built operation runs through the
 * handler carried by a published client request.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.UpdateStrategies
{
    /// <summary>
    /// The attribute ties this strategy only to the MatrixItemIdentifier flag.
    /// </summary>
    [UpdateStrategyAttribute(typeof(CostEstimateLineFields), CostEstimateLineFields.MatrixItemIdentifier)]
    public class UpdateMatrixItemIdentifierField : UpdateStrategy<CostEstimateLineViewModel, CostEstimateLineFields>
    {
        private readonly UpdateCostEstimateLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateMatrixItemIdentifierField(IClientEventBroker clientEventBroker,
            UpdateCostEstimateLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        /// <summary>
        /// items, values and oldValues line up by index; values, and oldValues when not null, need
        /// at least items.Length entries.
        /// </summary>
        public override void Update(Guid lockScope, CostEstimateLineViewModel[] items, CostEstimateLineFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var operationBuilder = new UpdateCostEstimateLineOperationBuilder(_updateOperationFactory);
                // With old values, each change is keyed by the line's Id and carries the explicit
                // old and new value.
                if (oldValues != null)
                {
                    for (int i = 0; i < items.Count(); i++)
                    {
                        operationBuilder.AddChange(items[i].Id, field, oldValues[i], values[i]);
                    }
                }
                else
                {
                    // Without old values, the view model itself is passed so the builder works
                    // from the line as it stands.
                    for (int i = 0; i < items.Count(); i++)
                    {
                        operationBuilder.AddChangeFromUnchanged(items[i], field, values[i], true);
                    }
                }

                // An empty items array, or edits that produce no change, skip the request
                // entirely.
                if (operationBuilder.HasChanges)
                {
                    var operationRequest = new OperationHandlerClientRequest(lockScope);
                    // The OperationHandler is read from the request only after it has been
                    // published here.
                    _clientEventBroker.PublishClientRequest(operationRequest, true);
                    operationRequest.OperationHandler.Execute(operationBuilder.GetOperation(lockScope));
                }
            });
        }
    }
}
