/*
 * Template for reversible formatting changes on a set of take-off lines. Subclasses supply the
 * undo operation and the change itself. OnExecute runs them in that order, then publishes a
 * formatting-updated message for the lock scope.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    public abstract class FormattingOperationBase : TakeOffReversibleOperation
    {
        /// <summary>
        /// Lines affected by the change, each mapped to a flag that subclasses interpret.
        /// </summary>
        protected readonly IReadOnlyDictionary<TakeOffLineViewModel, bool> Items;

        protected FormattingOperationBase(IReadOnlyDictionary<TakeOffLineViewModel, bool> items,
            IClientEventBroker clientEventBroker,
            Guid lockScope) : base(clientEventBroker, lockScope)
        {
            Items = items;
        }

        protected abstract IReversibleOperation GetUndoableOperation();
        protected abstract void MakeChange();

        public override ReversibleOperationResult OnExecute()
        {
            // Built before MakeChange so it can capture the state as it was before the formatting
            // change.
            var undoableOperation = GetUndoableOperation();

            MakeChange();

            ClientEventBroker.PublishClientMessage(new FormattingUpdatedClientMessage(LockScope));

            var result = new ReversibleOperationResult(undoableOperation);

            return result;
        }
    }
}
