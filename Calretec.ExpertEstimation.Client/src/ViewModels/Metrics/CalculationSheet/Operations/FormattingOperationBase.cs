/*
 * Base for formatting changes on calculation sheet lines. OnExecute asks the subclass for its undo
 * operation, then has it apply the change, publishes a FormattingUpdatedClientMessage for the lock
 * scope, and returns the undo operation in a ReversibleOperationResult.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using System.Collections.Generic;
namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations
{

    public abstract class FormattingOperationBase : MetricsCalculationSheetReversibleOperation
    {
        /// <summary>
        /// Lines the operation acts on, each paired with a flag supplied by the caller.
        /// </summary>
        protected readonly IReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> Items;

        protected FormattingOperationBase(IReadOnlyDictionary<MetricCalculationSheetLineViewModel, bool> items, IClientEventBroker clientEventBroker, System.Guid lockScope)
            : base(clientEventBroker, lockScope)
        {
            Items = items;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Obtained before MakeChange runs, so an implementation can capture the lines as they
            // were before the change.
            var undoableOperation = GetUndoableOperation();
            MakeChange();

            ClientEventBroker.PublishClientMessage(new FormattingUpdatedClientMessage(LockScope));

            return new ReversibleOperationResult(undoableOperation);
        }

        protected abstract IReversibleOperation GetUndoableOperation();

        protected abstract void MakeChange();
    }

}
