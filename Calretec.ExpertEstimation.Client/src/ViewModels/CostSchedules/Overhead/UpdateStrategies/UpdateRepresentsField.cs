/*
 * Sends an estimate-represents edit on overhead cost schedule items to the server as one
 * operation. Unlike the other field strategies, it checks no read-only flag and runs no validation
 * step. Every row in items is updated, and its value is read at the same index in values. New and
 * old DTOs keyed by the item Id are built in step, and the factory-built operation runs through
 * the handler obtained by publishing an OperationHandlerClientRequest for the lock scope.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
    using System;
    using System.Collections.Generic;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Events.Requests;
    using Dtos.CostSchedules;
    using Features.Update;
    using Operations;
    using WebServices.CostSchedule;
    using Enums;

    /// <summary>
    /// Registers this strategy for the EstimateRepresents field of overhead cost schedule items.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.EstimateRepresents)]
    public sealed class UpdateRepresentsField : UpdateStrategy<OverheadCostScheduleItemViewModel,
        OverheadCostScheduleItemFields>
    {
        private readonly UpdateOverheadCostScheduleItemRepresentsOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateRepresentsField(
            IClientEventBroker clientEventBroker,
            UpdateOverheadCostScheduleItemRepresentsOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(
            Guid lockScope,
            OverheadCostScheduleItemViewModel[] items,
            OverheadCostScheduleItemFields field,
            object[] values,
            object[] oldValues)
        {
            // Nothing is sent for an empty or null selection or when values does not have one
            // entry per item, since values[i] is read for each i.
            if (items == null
                || items.Length == 0
                || values == null
                || values.Length != items.Length)
            {
                return;
            }

            var oldRepresents = new List<UpdateCostScheduleItemRepresentsRequestDto>();
            var newRepresents = new List<UpdateCostScheduleItemRepresentsRequestDto>();

            for (var i = 0; i < items.Length; i++)
            {
                var item = items[i];
                // values pairs directly with items by index, and each entry is cast to
                // EstimateRepresents.
                var newValue = (EstimateRepresents)values[i];

                newRepresents.Add(new UpdateCostScheduleItemRepresentsRequestDto
                {
                    Id = item.Id,
                    EstimateRepresents = newValue
                });

                // The undo value is the old value the caller passes in (the grid has already
                // written the new one to the row); without one, the item's current value.
                oldRepresents.Add(new UpdateCostScheduleItemRepresentsRequestDto
                {
                    Id = item.Id,
                    EstimateRepresents = (EstimateRepresents)(oldValues?[i] ?? item.EstimateRepresents)
                });
            }

            // The request is published before its OperationHandler is used to execute the
            // operation.
            var request = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request);

            var op = _updateOperationFactory.Invoke(lockScope, newRepresents, oldRepresents);
            request.OperationHandler.Execute(op);
        }
    }
}
