/*
 * Applies user edits to the Comment, Define and Unit fields of one or more take-off lines as a
 * single update operation. Changes are collected in an UpdateTakeOffLineOperationBuilder inside
 * ValidateAndUpdate.Execute. The operation is then handed to the operation handler obtained from
 * the event broker for the lock scope. Nothing is executed when the builder records no changes.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
// ReSharper disable PossibleMultipleEnumeration

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.UpdateStrategies
{
    [UpdateStrategy(typeof(TakeOffLineFields), TakeOffLineFields.Comment | TakeOffLineFields.Define | TakeOffLineFields.Unit)]
    public class UpdateAllFields : UpdateStrategy<TakeOffLineViewModel, TakeOffLineFields>
    {
        private readonly UpdateTakeOffLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateAllFields(IClientEventBroker clientEventBroker, UpdateTakeOffLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(
            Guid lockScope,
            TakeOffLineViewModel[] items,
            TakeOffLineFields field,
            object[] values,
            object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
            {
                var operationBuilder = new UpdateTakeOffLineOperationBuilder(_updateOperationFactory);

                if (oldValues != null)
                {
                    // With old values, entry i of oldValues and values is paired with items[i] by
                    // Id, so both arrays must be at least as long as items.
                    for (var index = 0; index < items.Count(); index++)
                    {
                        operationBuilder.AddChange(items[index].Id, field, oldValues[index], values[index]);
                    }
                }
                else
                {
                    // Without old values, the whole item is passed instead of its Id and no old
                    // value is given. The true argument is the recalculateCalculations flag named
                    // in the formula strategy.
                    for (var index = 0; index < items.Count(); index++)
                    {
                        operationBuilder.AddChangeFromUnchanged(items[index], field, values[index], true);
                    }
                }

                // An edit that produces no changes never reaches the handler, so no operation is
                // executed.
                if (!operationBuilder.HasChanges)
                {
                    return;
                }

                // Publishing the request fills OperationHandler, which is read right after.
                var operationHandlerClientRequest = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(operationHandlerClientRequest);
                operationHandlerClientRequest.OperationHandler.Execute(operationBuilder.GetOperation(lockScope));
            });
        }
    }
}
