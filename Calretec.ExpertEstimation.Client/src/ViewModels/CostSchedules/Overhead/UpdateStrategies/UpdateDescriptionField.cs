/*
 * Turns a description edit on one or more overhead cost schedule lines into one operation that can
 * be undone. Update keeps only lines whose description is editable. Inside the callback given to
 * ValidateAndUpdate.Execute, it pairs each such line with a request holding the new description
 * and a request holding the description to restore. It publishes an OperationHandlerClientRequest
 * for the lock scope and runs the operation built by the injected factory through the handler
 * carried by that request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
    /// <summary>
    /// The attribute ties this strategy to OverheadCostScheduleItemFields.Description.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.Description)]
    public class UpdateDescriptionField
        : UpdateStrategy<
            OverheadCostScheduleItemViewModel,
            OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Builds the description operation from the lock scope, the requests to apply and the
        /// requests to undo, in that order.
        /// </summary>
        private readonly UpdateCostScheduleItemDescriptionOperation.Factory _updateOperationFactory;
        /// <summary>
        /// Only used to publish the request that carries the operation handler.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateDescriptionField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemDescriptionOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(
            Guid lockScope,
            OverheadCostScheduleItemViewModel[] items,
            OverheadCostScheduleItemFields field,
            object[] values, object[] oldValues)
        {
            // Unlike the anticipated-value strategies, this one checks only IsDescriptionReadOnly.
            // When no line passes, the method returns without building or publishing anything.
            if (!Evaluate.CanUpdateField(items, field, i => !i.IsDescriptionReadOnly, out var itemsToUpdate))
            {
                return;
            }

            ValidateAndUpdate.Execute(itemsToUpdate, () =>
            {
                var updateRequestForUndo = new List<UpdateOverheadCostScheduleItemDescriptionRequestDto>();
                var updateRequestForExecute = new List<UpdateOverheadCostScheduleItemDescriptionRequestDto>();

                // Entries are read at each line's index in items, as the caller pairs them. The
                // string casts accept null, but any non-string entry throws InvalidCastException.
                if (oldValues is not null)
                {
                    for (var i = 0; i < itemsToUpdate.Count(); i++)
                    {
                        // values and oldValues follow items, so the filtered line's slot in items
                        // is found first. For example, items [A, B, C] with A read-only gives
                        // itemsToUpdate [B, C]; B at i 0 reads position 1.
                        var position = Array.IndexOf(items, itemsToUpdate[i]);
                        updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemDescriptionRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            Description = (string)oldValues[position]
                        });

                        updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemDescriptionRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            Description = (string)values[position]
                        });
                    }
                }
                else
                {
                    // Without oldValues, the description to restore is the model's current
                    // Description, captured before the operation runs.
                    for (var i = 0; i < itemsToUpdate.Count(); i++)
                    {
                        updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemDescriptionRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            Description = itemsToUpdate[i].Model.Description
                        });

                        updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemDescriptionRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            Description = (string)values[Array.IndexOf(items, itemsToUpdate[i])]
                        });
                    }
                }


                // Publishing has to come before OperationHandler is read from the request, since
                // the handler arrives with the dispatched request.
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request);

                // The factory receives new copies of both lists, with the requests to apply first
                // and the requests to undo second.
                var operation =
                    _updateOperationFactory(
                        lockScope,
                        updateRequestForExecute.ToList(),
                        updateRequestForUndo.ToList());
                request.OperationHandler.Execute(operation);
            });
        }
    }
}
