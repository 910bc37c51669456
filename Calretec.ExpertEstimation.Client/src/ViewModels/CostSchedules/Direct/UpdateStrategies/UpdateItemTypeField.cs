/*
 * Turns an edit of the item type on selected direct schedule rows into one operation run by the
 * operation handler of the lock scope. The factory is given only the new types, and oldValues is
 * not read here.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.UpdateStrategies
{
    using System;
    using System.Linq;
    using Client.Features.Update;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Events.Requests;
    using ClientInfrastructure.Validation;
    using Dtos.CostSchedules;
    using Enums;
    using Operations;
    using WebServices.DirectCostSchedule;

    /// <summary>
    /// Handles edits to the Item Type column. The new types go out as one undoable operation,
    /// whose undo restores the items as the server held them before.
    /// </summary>
    [UpdateStrategy(typeof(DirectCostScheduleItemFields), DirectCostScheduleItemFields.ItemType)]
    public class UpdateItemTypeField : UpdateStrategy<DirectCostScheduleItemViewModel, DirectCostScheduleItemFields>
    {
        /// <summary>
        /// Called with the lock scope and the list of new item types.
        /// </summary>
        private readonly UpdateCostScheduleItemItemTypeOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateItemTypeField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemItemTypeOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, DirectCostScheduleItemViewModel[] items, DirectCostScheduleItemFields field, object[] values, object[] oldValues)
        {
            // Editability comes from IsItemTypeReadOnly. If CanUpdateField returns false, nothing
            // is published or sent.
            if (!Evaluate.CanUpdateField(items, field, i => !i.IsItemTypeReadOnly, out var itemsToUpdate))
            {
                return;
            }

            ValidateAndUpdate.Execute(itemsToUpdate, () =>
            {
                // The request must be published before OperationHandler is read from it.
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request, true);
                // Each value is unboxed to CostScheduleItemType, so a null entry throws. The value
                // is taken at the row's index in items, not in itemsToUpdate.
                request.OperationHandler.Execute(_updateOperationFactory(lockScope,
                    itemsToUpdate.Select(item => new UpdateDirectCostScheduleItemItemTypesRequestDto { Id = item.Model.Id, ItemType = (CostScheduleItemType)values[Array.IndexOf(items, item)] }).ToList()));
            });
        }
    }
}
