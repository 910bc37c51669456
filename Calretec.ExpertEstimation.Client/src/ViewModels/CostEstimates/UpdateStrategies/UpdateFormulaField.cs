/*
 * Applies edits of the Formula field to one or more cost estimate lines inside the validation
 * wrapper. All per-line changes go into one update operation. An operation handler scoped to the
 * lock is then requested through the client event broker, and that handler executes the operation.
 * With old values, each change pairs the old and new formula; without them, changes are derived
 * from each line's current state.
 */
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.UpdateStrategies
{
    [UpdateStrategy(typeof(CostEstimateLineFields), CostEstimateLineFields.Formula)]
    public class UpdateFormulaField : UpdateStrategy<CostEstimateLineViewModel, CostEstimateLineFields>
    {
        private readonly UpdateCostEstimateLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateFormulaField(IClientEventBroker clientEventBroker, UpdateCostEstimateLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, CostEstimateLineViewModel[] items, CostEstimateLineFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var builder = new UpdateCostEstimateLineOperationBuilder(_updateOperationFactory);
                if (oldValues is not null)
                {
                    // values and oldValues are read by item position, so both must be at least as
                    // long as items; a non-string old value makes the cast below throw.
                    for (int i = 0; i < items.Count(); i++)
                    {
                        builder.AddChange(items[i].Id, field, oldValues[i], values[i]);

                        // When the old formula is null or empty, a second change clearing the
                        // line's resource quantity to null is recorded alongside the formula
                        // change.
                        if (string.IsNullOrEmpty((string)oldValues[i]) && (items[i].ResourceQuantity != null || items[i].ResourceQuantity != 0))
                            builder.AddChange(items[i].Id, CostEstimateLineFields.Quantity, items[i].ResourceQuantity, null);
                    }
                }
                else
                {
                    for (int i = 0; i < items.Count(); i++)
                    {
                        builder.AddChangeFromUnchanged(items[i], field, values[i], alwaysAdd: true);
                    }
                }

                // Nothing is requested or executed when no change was recorded, for example with
                // an empty items array.
                if (builder.HasChanges)
                {
                    var clientRequest = new OperationHandlerClientRequest(lockScope);
                    // Requests are answered synchronously, so the request carries its handler
                    // before the next line uses it; an unanswered request throws.
                    _clientEventBroker.PublishClientRequest(clientRequest, true);
                    // The operation is built with the same lockScope as the request, so both refer
                    // to one lock.
                    clientRequest.OperationHandler.Execute(builder.GetOperation(lockScope));
                }
            });
        }
    }
}
