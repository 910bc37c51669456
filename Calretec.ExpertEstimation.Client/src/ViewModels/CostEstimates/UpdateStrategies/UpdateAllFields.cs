/*
 * Turns a batch edit of cost estimate lines into one update operation and runs it under a lock
 * scope. Update builds the changes inside a callback passed to ValidateAndUpdate.Execute along
 * with the items. If there is at least one change, it publishes an operation handler request and
 * then hands the built operation to that request's handler.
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
    /// The attribute ties this strategy to the combined Description, Quantity, Production, Number,
    /// IsExcluded and Tags flags.
    /// </summary>
    [UpdateStrategyAttribute(typeof(CostEstimateLineFields), (CostEstimateLineFields.Description | CostEstimateLineFields.Quantity | CostEstimateLineFields.Production | CostEstimateLineFields.Number | CostEstimateLineFields.IsExcluded | CostEstimateLineFields.Tags))]
    public class UpdateAllFields : UpdateStrategy<CostEstimateLineViewModel, CostEstimateLineFields>
    {
        private readonly UpdateCostEstimateLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateAllFields(IClientEventBroker clientEventBroker,
            UpdateCostEstimateLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        /// <summary>
        /// values and oldValues are matched to items by index, so each non-null array must have at
        /// least as many entries as items; a shorter one throws IndexOutOfRangeException inside the
        /// callback.
        /// </summary>
        public override void Update(Guid lockScope, CostEstimateLineViewModel[] items, CostEstimateLineFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var operationBuilder = new UpdateCostEstimateLineOperationBuilder(_updateOperationFactory);
                // When old values are given, each line's Id is paired with its explicit old and
                // new value; for example, three items produce three AddChange calls, such as
                // oldValues[1] to values[1] for items[1].Id.
                if (oldValues != null)
                {
                    for (int i = 0; i < items.Count(); i++)
                    {
                        operationBuilder.AddChange(items[i].Id, field, oldValues[i], values[i]);
                    }
                }
                else
                {
                    // With no old values, the builder gets the whole view model instead of only
                    // its Id, along with the new value.
                    for (int i = 0; i < items.Count(); i++)
                    {
                        operationBuilder.AddChangeFromUnchanged(items[i], field, values[i], true);
                    }
                }

                // If the builder records no changes, nothing is published or executed.
                if (operationBuilder.HasChanges)
                {
                    var operationRequest = new OperationHandlerClientRequest(lockScope);
                    // The request is published before its OperationHandler is read, so the handler
                    // used is whatever the request holds after this call.
                    _clientEventBroker.PublishClientRequest(operationRequest, true);
                    operationRequest.OperationHandler.Execute(operationBuilder.GetOperation(lockScope));
                }
            });
        }
    }
}
