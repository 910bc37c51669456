/*
 * Applies edits to the description, value or formula of a batch of sheet lines. Inside
 * ValidateAndUpdate.Execute it collects one change per line in an UpdateLineOperationBuilder. The
 * old value for each change comes from the caller or from the line itself. Only if a change was
 * recorded does it publish a request for an operation handler under the lock scope and run the
 * built operation through it.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets.UpdateStrategies
{
    /// <summary>
    /// The attribute ties this strategy to the Description, Value and Formula flags of
    /// ResourceCalculationSheetLineFields combined.
    /// </summary>
    [UpdateStrategy(typeof(ResourceCalculationSheetLineFields), ResourceCalculationSheetLineFields.Description | ResourceCalculationSheetLineFields.Value | ResourceCalculationSheetLineFields.Formula)]
    public class UpdateAllFields : UpdateStrategy<LineViewModel, ResourceCalculationSheetLineFields>
    {
        private readonly UpdateLineOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateAllFields(IClientEventBroker clientEventBroker, UpdateLineOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        /// <summary>
        /// values and oldValues are read by the same index as items, so each needs at least as many
        /// entries as items.
        /// </summary>
        public override void Update(Guid lockScope, LineViewModel[] items, ResourceCalculationSheetLineFields field, object[] values, object[] oldValues)
        {
            ValidateAndUpdate.Execute(items, () =>
                {
                    var operationBuilder = new UpdateLineOperationBuilder(_updateOperationFactory);

                    // Caller-supplied old values are paired with new ones by index; without them
                    // the builder receives the whole line instead of an old value.
                    if (oldValues != null)
                    {
                        for (var i = 0; i < items.Count(); i++)
                        {
                            operationBuilder.AddChange(items[i].Id, field, oldValues[i], values[i]);
                        }
                    }
                    else
                    {
                        for (var i = 0; i < items.Count(); i++)
                        {
                            operationBuilder.AddChangeFromUnchanged(items[i], field, values[i]);
                        }
                    }

                    // Without changes, no handler is requested and no operation runs.
                    if (operationBuilder.HasChanges)
                    {
                        var operationHandlerRequest = new OperationHandlerClientRequest(lockScope);
                        // OperationHandler is read right after publishing, so a subscriber is
                        // expected to set it during this call.
                        _clientEventBroker.PublishClientRequest(operationHandlerRequest);

                        operationHandlerRequest.OperationHandler.Execute(operationBuilder.GetOperation(lockScope));
                    }
                }
            );
        }
    }
}
