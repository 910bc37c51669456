/*
 * Sends an item-state edit from the overhead cost schedule to the server as one operation covering
 * every editable selected row. Update first narrows the rows to those whose state is not
 * read-only. Inside ValidateAndUpdate it then builds two lists of state DTOs keyed by model id,
 * one with the new states and one with the previous states. Finally it publishes an
 * OperationHandlerClientRequest on the event broker and runs the factory-built operation through
 * the handler carried by that request. The request is published before its OperationHandler is
 * read.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Client.Features.Update;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Events.Requests;
    using ClientInfrastructure.Validation;
    using Dtos.CostSchedules;
    using Enums;
    using Operations;
    using WebServices.OverheadCostSchedule;

    /// <summary>
    /// Registers this strategy for the ItemState field of overhead cost schedule items.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.ItemState)]
    public class UpdateItemStateField : UpdateStrategy<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Builds the operation from the lock scope, the new-state list and the old-state list, in
        /// that order.
        /// </summary>
        private readonly UpdateCostScheduleItemItemStateOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateItemStateField(IClientEventBroker clientEventBroker,
            UpdateCostScheduleItemItemStateOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope,
            OverheadCostScheduleItemViewModel[] items,
            OverheadCostScheduleItemFields field,
            object[] values,
            object[] oldValues)
        {
            // Only rows whose IsItemStateReadOnly is false come back in itemsToUpdate; when
            // CanUpdateField returns false, nothing is sent.
            if (!Evaluate.CanUpdateField(
                items,
                field,
                i => !i.IsItemStateReadOnly,
                out var itemsToUpdate))
            {
                return;
            }

            ValidateAndUpdate.Execute(
                itemsToUpdate,
                () =>
                {
                    // Holds the previous states, handed to the operation alongside the new ones
                    // and built in the same order, one entry per editable row.
                    var oldItemState = new List<UpdateOverheadCostScheduleItemItemStatesRequestDto>();
                    var updatedItemState = new List<UpdateOverheadCostScheduleItemItemStatesRequestDto>();

                    if (oldValues != null)
                    {
                        // values and oldValues are read at each row's index in items, as the
                        // caller pairs them.
                        for (int i = 0; i < itemsToUpdate.Count(); i++)
                        {
                            // Maps a filtered row back to its index in items, because values and
                            // oldValues line up with items and not with itemsToUpdate. For
                            // example, with items [A, B, C] and B read-only, itemsToUpdate is [A,
                            // C], so C at i = 1 reads values[2].
                            var position = Array.IndexOf(items, itemsToUpdate[i]);
                            // A missing old state counts as Unfinished, and that default is also
                            // written back into the caller's oldValues array.
                            if (oldValues[position] == null)
                            {
                                oldValues[position] = CostScheduleItemState.Unfinished;
                            }

                            oldItemState.Add(new UpdateOverheadCostScheduleItemItemStatesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemState = (CostScheduleItemState)oldValues[position]
                            });

                            updatedItemState.Add(new UpdateOverheadCostScheduleItemItemStatesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemState = (CostScheduleItemState)values[position]
                            });
                        }
                    }
                    else
                    {
                        // Without caller-supplied old values, each row's current model ItemState
                        // serves as its old state.
                        for (int i = 0; i < itemsToUpdate.Count(); i++)
                        {
                            var itemState = itemsToUpdate[i].Model.ItemState;

                            oldItemState.Add(new UpdateOverheadCostScheduleItemItemStatesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemState = itemState
                            });

                            updatedItemState.Add(new UpdateOverheadCostScheduleItemItemStatesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemState = (CostScheduleItemState)values[Array.IndexOf(items, itemsToUpdate[i])]
                            });
                        }
                    }

                    // The request is tied to the same lock scope as the operation.
                    var request = new OperationHandlerClientRequest(lockScope);
                    _clientEventBroker.PublishClientRequest(request);
                    // Both lists are copied with ToList before they reach the factory.
                    var op = _updateOperationFactory.Invoke(lockScope, updatedItemState.ToList(), oldItemState.ToList());
                    request.OperationHandler.Execute(op);
                });
        }
    }
}
