/*
 * Applies edits to the Formula field of take-off lines through one update operation. It follows
 * the same collect-then-execute flow as the other update strategies, with one addition: when a
 * formula is cleared, the line's current Define value is also given to PersistOldValue so it is
 * carried by the operation. If no changes were collected, nothing is executed.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations;
// ReSharper disable PossibleMultipleEnumeration

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.UpdateStrategies
{
    [UpdateStrategy(typeof(TakeOffLineFields), TakeOffLineFields.Formula)]
    public class UpdateFormulaField : UpdateStrategy<TakeOffLineViewModel, TakeOffLineFields>
    {
        private readonly UpdateTakeOffLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateFormulaField(IClientEventBroker clientEventBroker, UpdateTakeOffLineOperation.Factory updateOperationFactory)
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
                    // Both arrays are indexed by item position, so values[i] and oldValues[i]
                    // belong to items[i].
                    for (var index = 0; index < items.Count(); index++)
                    {
                        operationBuilder.AddChange(items[index].Id, field, oldValues[index], values[index]);

                        // A null or empty new formula leads to recording Define. Values are cast
                        // to string here, so each must be a string or null.
                        if (string.IsNullOrEmpty((string)values[index]))
                        {
                            if (items[index].Define != null || items[index].Define != string.Empty)
                            {
                                operationBuilder.PersistOldValue(items[index], TakeOffLineFields.Define, items[index].Define);
                            }
                        }
                    }
                }
                else
                {
                    for (var index = 0; index < items.Count(); index++)
                    {
                        // Without old values the formula change is added with recalculation
                        // requested, and no Define value is recorded on this path.
                        operationBuilder.AddChangeFromUnchanged(items[index], field, values[index], recalculateCalculations: true);
                    }
                }

                if (!operationBuilder.HasChanges)
                {
                    return;
                }

                // Publishing the request fills OperationHandler before it is used.
                var operationHandlerClientRequest = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(operationHandlerClientRequest);
                operationHandlerClientRequest.OperationHandler.Execute(operationBuilder.GetOperation(lockScope));
            });
        }
    }
}
