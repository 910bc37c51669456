/*
 * Update strategy registered for the RawValue field of calculation sheet lines. Update runs inside
 * ValidateAndUpdate.Execute and adds one change per item to an UpdateLineOperationBuilder. Values
 * and oldValues are read by the same index as items. When at least one change was recorded, it
 * asks the event broker for the operation handler of the lock scope and executes the grouped
 * operation through it.
 */
using System;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.MetricCalculationSheet;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.UpdateStrategies
{
    [UpdateStrategy(typeof(MetricCalculationSheetLineFields), MetricCalculationSheetLineFields.RawValue)]
    public class UpdateAllFields:UpdateStrategy<MetricCalculationSheetLineViewModel, MetricCalculationSheetLineFields>
    {
        private readonly UpdateLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateAllFields(IClientEventBroker clientEventBroker, UpdateLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, MetricCalculationSheetLineViewModel[] items, MetricCalculationSheetLineFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items,()=>
            {
                var operationsGroupBuilder = new UpdateLineOperationBuilder(_updateOperationFactory);
                // With old values, each item's Id, old value and new value are passed explicitly;
                // oldValues and values must be at least as long as items, or indexing throws
                // IndexOutOfRangeException.
                if (oldValues is not null)
                {
                    for (var index = 0; index < items.Count(); index++)
                    {
                        operationsGroupBuilder.AddChange(items[index].Id, field, oldValues[index], values[index]);
                    }
                }
                else
                    for (var index = 0; index < items.Count(); index++)
                    {
                        // Without old values, the whole view model is passed in place of an Id and
                        // old value.
                        operationsGroupBuilder.AddChangeFromUnchanged(items[index], field, values[index]);
                    }

                // When no change was recorded, no handler is requested and nothing is executed.
                if(operationsGroupBuilder.HasChanges)
                {
                    var operationRequest = new OperationHandlerClientRequest(lockScope);
                    // Publishing must come first: OperationHandler is read from the request only
                    // after the broker has dispatched it.
                    _clientEventBroker.PublishClientRequest(operationRequest);
                    operationRequest.OperationHandler.Execute(operationsGroupBuilder.GetOperation(lockScope));
                }


            });

        }

    }
}
