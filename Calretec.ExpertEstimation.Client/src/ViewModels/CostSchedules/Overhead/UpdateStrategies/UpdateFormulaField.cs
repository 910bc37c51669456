/*
 * Sends edited formulas for overhead cost schedule rows as one undoable operation. Rows whose
 * formula is read-only are dropped and the rest are validated. Each remaining row's new formula,
 * keyed by its model Id, goes to the operation factory, and the result runs through the handler
 * published for the caller's lockScope.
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
    /// Handles edits to the Formula column. The new formulas go out as one undoable operation,
    /// whose undo restores the items as the server held them before.
    /// </summary>
    [UpdateStrategy(typeof(OverheadCostScheduleItemFields), OverheadCostScheduleItemFields.Formula)]
    public class UpdateFormulaField : UpdateStrategy<OverheadCostScheduleItemViewModel, OverheadCostScheduleItemFields>
    {
        private readonly UpdateCostScheduleItemFormulaOperation.Factory _updateOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;

        public UpdateFormulaField(IClientEventBroker clientEventBroker, UpdateCostScheduleItemFormulaOperation.Factory updateOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _updateOperationFactory = updateOperationFactory;
        }

        public override void Update(Guid lockScope, OverheadCostScheduleItemViewModel[] items, OverheadCostScheduleItemFields field, object[] values, object[] oldValues)
        {
            // Unlike the other columns, this check uses the row's dedicated IsFormulaReadOnly
            // flag, not IsFieldReadOnly with the field name.
            if (!Evaluate.CanUpdateField(items, field, i => !i.IsFormulaReadOnly, out var itemsToUpdate))
            {
                return;
            }

            ValidateAndUpdate.Execute(itemsToUpdate, () =>
            {
                var request = new OperationHandlerClientRequest(lockScope);
                _clientEventBroker.PublishClientRequest(request);
                // No undo list is built here and oldValues is never read, so only the new formulas
                // reach the factory. Each formula is read at the row's index in items, so values
                // must be parallel to items. A null entry passes as a null formula, while any
                // non-string entry throws InvalidCastException.
                request.OperationHandler.Execute(_updateOperationFactory(lockScope,
                    itemsToUpdate.Select(item => new UpdateOverheadCostScheduleItemFormulaRequestDto { Id = item.Model.Id, Formula = (string)values[Array.IndexOf(items, item)] }).ToList()));
            });
        }
    }
}
