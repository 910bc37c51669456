/*
 * Turns an edit of the ExcludedFromProject flag on one or more overhead cost schedule rows into a
 * single undoable operation. Rows that report the field as read-only are dropped and the rest are
 * validated. Two lists keyed by each row's model Id then go to the operation factory: the new
 * flags and the flags for undo. The operation runs through the handler obtained by publishing a
 * client request under the caller's lockScope.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.UpdateStrategies
{
    using System;
    using System.Linq;
    using Client.Features.Update;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Events.Requests;
    using ClientInfrastructure.Validation;
    using Dtos.CostSchedules;
    using Operations;
    using WebServices.OverheadCostSchedule;

    /// <summary>
    /// Handles edits to the Excluded column. The old and new value of each row go out together as
    /// one undoable operation.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.ExcludedFromProject)]
    public class UpdateExcludedFromProjectField : UpdateStrategy<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemFields>
    {
        private readonly UpdateCostScheduleItemExcludedFromProjectOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateExcludedFromProjectField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemExcludedFromProjectOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, OverheadCostScheduleItemViewModel[] items, OverheadCostScheduleItemFields field, object[] values, object[] oldValues)
        {
            // The read-only check passes the enum member's name, so each row's IsFieldReadOnly
            // receives the string ExcludedFromProject.
            if (!Evaluate.CanUpdateField(items, field, i => !i.IsFieldReadOnly(field.ToString()), out var itemsToUpdate))
            {
                return;
            }

            // values and oldValues are read at each row's index in items; without an old value the
            // model's current one is the undo value.
            ValidateAndUpdate.Execute(itemsToUpdate, () =>
            {
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request);
                // Both lists are built with ToList before the factory runs, so values are read at
                // this moment. A null new value fails the bool unbox. A null oldValues entry falls
                // back to the model's flag, the same as a null array. Example: items [A, B, C]
                // with A and C editable and values [true, x, false] gives true for A and false for
                // C.
                request.OperationHandler.Execute(_updateOperationFactory(lockScope,
                    itemsToUpdate.Select(item => new UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto { Id = item.Model.Id, ExcludedFromProject = (bool)values[Array.IndexOf(items, item)] }).ToList(),
                    itemsToUpdate.Select(item => new UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto { Id = item.Model.Id, ExcludedFromProject = (bool)(oldValues?[Array.IndexOf(items, item)] ?? item.Model.ExcludedFromProject) }).ToList()));
            });
        }
    }
}
