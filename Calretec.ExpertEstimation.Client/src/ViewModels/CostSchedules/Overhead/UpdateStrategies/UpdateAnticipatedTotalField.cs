/*
 * Turns an edit of the anticipated total on overhead cost schedule lines into one operation that
 * can be undone. It works the same way as the anticipated rate strategy and uses the same
 * operation factory, but tags every request with AnticipatedTotal and takes its fallback undo
 * value from the model's AnticipatedTotal. Update filters the lines, and the callback passed to
 * ValidateAndUpdate.Execute builds the requests to apply and to undo in matching order. It then
 * publishes an OperationHandlerClientRequest and runs the operation through the handler that
 * request carries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
    /// <summary>
    /// Handles edits to the anticipated total. It goes through the same anticipated-value operation
    /// as the rate, tagged with AnticipatedValueType.AnticipatedTotal.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.AnticipatedTotal)]
    public class UpdateAnticipatedTotalField
        : UpdateStrategy<
            OverheadCostScheduleItemViewModel,
            OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Same factory type as the rate strategy; the AnticipatedValueType on each request tells
        /// the operation which value the entries hold.
        /// </summary>
        private readonly UpdateCostScheduleItemAnticipatedValueOperation.Factory _updateOperationFactory;
        /// <summary>
        /// Publishes the client request that supplies the operation handler.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateAnticipatedTotalField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemAnticipatedValueOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        /// <summary>
        /// values and oldValues are indexed like items. itemsToUpdate may be shorter, so each
        /// line's position in items is looked up before reading them.
        /// </summary>
        public override void Update(
            Guid lockScope,
            OverheadCostScheduleItemViewModel[] items,
            OverheadCostScheduleItemFields field,
            object[] values, object[] oldValues)
        {
            // A line qualifies only if both anticipated fields are editable; a locked rate also
            // blocks a total edit. If the check fails, the method returns before anything is built
            // or published.
            if (!Evaluate.CanUpdateField(
                items,
                field,
                i => !i.IsAnticipatedRateReadOnly && !i.IsAnticipatedTotalReadOnly,
                out var itemsToUpdate))
            {
                return;
            }

            ValidateAndUpdate.Execute(itemsToUpdate, () =>
            {
                var updateRequestForUndo = new List<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto>();
                var updateRequestForExecute = new List<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto>();

                // oldValues and values are read at each line's index in items, as the caller pairs
                // them. Each entry must unbox to decimal? (a boxed decimal or null), otherwise the
                // cast throws InvalidCastException.
                if (oldValues is not null)
                {
                    for (var i = 0; i < itemsToUpdate.Count(); i++)
                    {
                        // Position in the unfiltered array. With items [A, B, C] and only C
                        // editable, i is 0 but position is 2.
                        var position = Array.IndexOf(items, itemsToUpdate[i]);
                        updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = (decimal?)oldValues[position],
                            AnticipatedValueType = AnticipatedValueType.AnticipatedTotal
                        });

                        updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = (decimal?)values[position],
                            AnticipatedValueType = AnticipatedValueType.AnticipatedTotal
                        });

                    }
                }
                else
                {
                    // No oldValues supplied: the undo entry records Model.AnticipatedTotal as it
                    // stands now, before the new value is applied.
                    for (var i = 0; i < itemsToUpdate.Count(); i++)
                    {
                        updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = itemsToUpdate[i].Model.AnticipatedTotal,
                            AnticipatedValueType = AnticipatedValueType.AnticipatedTotal
                        });

                        updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = (decimal?)values[Array.IndexOf(items, itemsToUpdate[i])],
                            AnticipatedValueType = AnticipatedValueType.AnticipatedTotal
                        });

                    }
                }


                // The request is published before its OperationHandler is read, which is how the
                // handler is obtained.
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request);

                // Both lists are copied with ToList, and the requests to apply come before the
                // requests to undo, matching the factory's parameter order.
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
