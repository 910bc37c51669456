/*
 * Sends an item-type edit from the overhead cost schedule to the server as one operation. Update
 * first keeps only rows whose type is not read-only. It then builds paired lists of new and old
 * type DTOs keyed by model id. Each value is read at the row's index in the original items array.
 * The old type comes from oldValues when given, otherwise from the model. A handler is obtained by
 * publishing an OperationHandlerClientRequest for the lock scope, and the factory-built operation
 * runs through that handler.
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
    /// Registers this strategy for the ItemType field of overhead cost schedule items.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.ItemType)]
    public class UpdateItemTypeField : UpdateStrategy<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemFields>
    {
        /// <summary>
        /// Takes the lock scope, the new-type list and the old-type list, in that order.
        /// </summary>
        private readonly UpdateCostScheduleItemItemTypeOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateItemTypeField(IClientEventBroker clientEventBroker,
            UpdateCostScheduleItemItemTypeOperation.Factory updateOperationFactory)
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
            // Rows with IsItemTypeReadOnly set are dropped; if CanUpdateField returns false the
            // method returns without sending anything.
            if (!Evaluate.CanUpdateField(
                items,
                field,
                i => !i.IsItemTypeReadOnly,
                out var itemsToUpdate))
            {
                return;
            }

            ValidateAndUpdate.Execute(
                itemsToUpdate,
                () =>
                {
                    var oldItemType = new List<UpdateOverheadCostScheduleItemItemTypesRequestDto>();
                    var updatedItemType = new List<UpdateOverheadCostScheduleItemItemTypesRequestDto>();

                    // Caller-supplied old values are used as given, with no default applied to
                    // null entries.
                    if (oldValues != null)
                    {
                        for (int i = 0; i < itemsToUpdate.Count(); i++)
                        {
                            // values and oldValues are indexed by the row's position in items, not
                            // by i. With items [A, B, C] and only C editable, i = 0 reads index 2.
                            var position = Array.IndexOf(items, itemsToUpdate[i]);
                            oldItemType.Add(new UpdateOverheadCostScheduleItemItemTypesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemType = (CostScheduleItemType)oldValues[position]
                            });
                            updatedItemType.Add(new UpdateOverheadCostScheduleItemItemTypesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemType = (CostScheduleItemType)values[position]
                            });
                        }
                    }
                    else
                    {
                        // With no oldValues, the old type is the model's current ItemType.
                        for (int i = 0; i < itemsToUpdate.Count(); i++)
                        {
                            oldItemType.Add(new UpdateOverheadCostScheduleItemItemTypesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemType = itemsToUpdate[i].Model.ItemType
                            });
                            updatedItemType.Add(new UpdateOverheadCostScheduleItemItemTypesRequestDto
                            {
                                Id = itemsToUpdate[i].Model.Id,
                                ItemType = (CostScheduleItemType)values[Array.IndexOf(items, itemsToUpdate[i])]
                            });
                        }
                    }

                    // The request is published before its OperationHandler is used to run the
                    // operation.
                    var request = new OperationHandlerClientRequest(lockScope);
                    _clientEventBroker.PublishClientRequest(request);
                    var op = _updateOperationFactory.Invoke(lockScope, updatedItemType.ToList(), oldItemType.ToList());
                    request.OperationHandler.Execute(op);
                });
        }
    }
}
