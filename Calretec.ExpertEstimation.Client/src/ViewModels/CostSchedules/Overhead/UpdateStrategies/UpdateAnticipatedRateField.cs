/*
 * Turns an edit of the anticipated rate on one or more overhead cost schedule lines into one
 * operation that can be undone. Update first narrows the selected items to lines whose rate and
 * total are both editable. Inside the callback given to ValidateAndUpdate.Execute, it builds two
 * parallel lists of requests: one to apply the new values and one to undo them, one entry per
 * remaining line in the same order. It then publishes an OperationHandlerClientRequest for the
 * lock scope through the event broker. Finally it passes the operation built by the injected
 * factory to the handler carried by that request.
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
    /// Handles edits to the anticipated rate. The value goes through the same anticipated-value
    /// operation as the total, tagged with AnticipatedValueType.AnticipatedRate.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.AnticipatedRate)]
    public class UpdateAnticipatedRateField
        : UpdateStrategy<
            OverheadCostScheduleItemViewModel,
            OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Delegate that builds the anticipated-value operation from three arguments in this order:
        /// the lock scope, the requests to apply and the requests to undo.
        /// </summary>
        private readonly UpdateCostScheduleItemAnticipatedValueOperation.Factory _updateOperationFactory;
        /// <summary>
        /// Used only to publish the OperationHandlerClientRequest whose handler runs the operation.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateAnticipatedRateField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemAnticipatedValueOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        /// <summary>
        /// lockScope goes both to the client request and to the operation factory. values and
        /// oldValues line up with items, not with the filtered list, so every lookup maps back
        /// through Array.IndexOf.
        /// </summary>
        public override void Update(
            Guid lockScope,
            OverheadCostScheduleItemViewModel[] items,
            OverheadCostScheduleItemFields field,
            object[] values, object[] oldValues)
        {
            // The predicate needs both the rate and the total to be editable, so a line whose
            // total is read-only also blocks a rate edit. When CanUpdateField returns false, no
            // request is built or published.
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

                // values and oldValues are read at each line's index in items, as the caller pairs
                // them. Each entry must be a boxed decimal or null for the decimal? cast. A boxed
                // int or double throws InvalidCastException.
                if (oldValues is not null)
                {
                    for (var i = 0; i < itemsToUpdate.Count(); i++)
                    {
                        // Maps the filtered line back to its slot in items. For example, items [A,
                        // B, C] with B read-only gives itemsToUpdate [A, C]. For C, i is 1 but
                        // position is 2, so values[2] and oldValues[2] are read.
                        var position = Array.IndexOf(items, itemsToUpdate[i]);
                        updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = (decimal?)oldValues[position],
                            AnticipatedValueType = AnticipatedValueType.AnticipatedRate
                        });

                        updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = (decimal?)values[position],
                            AnticipatedValueType = AnticipatedValueType.AnticipatedRate
                        });
                    }
                }
                else
                {
                    // With no oldValues, the undo entry takes the model's current AnticipatedRate,
                    // read before the operation is built, so undo restores the rate that was in
                    // place when the edit came in.
                    for (var i = 0; i < itemsToUpdate.Count(); i++)
                    {
                        updateRequestForUndo.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = itemsToUpdate[i].Model.AnticipatedRate,
                            AnticipatedValueType = AnticipatedValueType.AnticipatedRate
                        });

                        updateRequestForExecute.Add(new UpdateOverheadCostScheduleItemAnticipatedValueRequestDto
                        {
                            Id = itemsToUpdate[i].Model.Id,
                            AnticipatedValue = (decimal?)values[Array.IndexOf(items, itemsToUpdate[i])],
                            AnticipatedValueType = AnticipatedValueType.AnticipatedRate
                        });
                    }
                }


                // OperationHandler is read from the request only after the broker has dispatched
                // it, so publishing has to come first.
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request);

                // ToList gives the factory new lists, so the operation holds its own copies of the
                // requests built here.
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
