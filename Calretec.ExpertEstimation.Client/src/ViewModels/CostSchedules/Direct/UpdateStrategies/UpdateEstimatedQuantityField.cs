namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.UpdateStrategies
{
    using System;
    using System.Linq;
    using Client.Features.Update;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Events.Requests;
    using ClientInfrastructure.Validation;
    using Dtos.CostSchedules;
    using Operations;
    using WebServices.DirectCostSchedule;

    /// <summary>
    /// Handles edits to the Estimated Quantity column. The old and new value of each row go out
    /// together as one undoable operation.
    /// </summary>
    [UpdateStrategy(typeof(DirectCostScheduleItemFields), DirectCostScheduleItemFields.EstimatedQuantity)]
    public class UpdateEstimatedQuantityField : UpdateStrategy<DirectCostScheduleItemViewModel, DirectCostScheduleItemFields>
    {
        private readonly UpdateCostScheduleItemEstimatedQuantityOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateEstimatedQuantityField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemEstimatedQuantityOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, DirectCostScheduleItemViewModel[] items, DirectCostScheduleItemFields field, object[] values, object[] oldValues)
        {
            if (!Evaluate.CanUpdateField(items, field, i => !i.IsFieldReadOnly(field.ToString()), out var itemsToUpdate))
            {
                return;
            }

            // values and oldValues are read at each row's index in items; without an old value the
            // model's current one is the undo value.
            ValidateAndUpdate.Execute(itemsToUpdate, () =>
            {
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request, true);
                request.OperationHandler.Execute(_updateOperationFactory(lockScope,
                    itemsToUpdate.Select(item => new UpdateDirectCostScheduleItemEstimatedQuantityRequestDto { Id = item.Model.Id, EstimatedQuantity = (decimal?)values[Array.IndexOf(items, item)] }).ToList(),
                    itemsToUpdate.Select(item => new UpdateDirectCostScheduleItemEstimatedQuantityRequestDto { Id = item.Model.Id, EstimatedQuantity = (decimal?)(oldValues?[Array.IndexOf(items, item)] ?? item.Model.EstimatedQuantity) }).ToList()));
            });
        }
    }
}
