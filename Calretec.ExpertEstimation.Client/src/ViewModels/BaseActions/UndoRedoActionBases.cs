/*
 * Undo and redo actions, bound to Ctrl+Z and Ctrl+Y, that work on the operation handler of the
 * screen in the lock scope. UndoRedoActionBase asks for that handler afresh whenever it needs one,
 * through an OperationHandlerClientRequest. It leaves to the two subclasses the check, the step
 * and the refusal text (CanUndo/Undo or CanRedo/Redo). Availability is reported through
 * CanExecuteFailedReasons, and is re-evaluated when an UndoRedoChangedClientMessage arrives and
 * after each run.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    /// <summary>
    /// Shared part of undo and redo: both work on the undo history (operation handler) of the
    /// screen of the lock scope, and follow it as it changes (UndoRedoChangedClientMessage).
    /// </summary>
    public abstract class UndoRedoActionBase : ReadOnlyAwareDirectActionBase, IHandle<UndoRedoChangedClientMessage>
    {
        protected UndoRedoActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// Yielded as the failure reason when there is no handler or CanRun returns false.
        /// </summary>
        protected abstract string NothingToDoReason { get; }

        protected abstract bool CanRun(OperationHandler handler);

        /// <summary>
        /// OnExecute ignores the returned bool.
        /// </summary>
        protected abstract bool Run(OperationHandler handler);

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // Each read of the reasons requests the handler again, so the answer follows the
                // screen's current history rather than a cached one.
                var handler = GetOperationHandler();
                // A missing handler is reported the same way as an empty history, so the action is
                // unavailable when no screen answers.
                if (handler == null || !CanRun(handler))
                {
                    yield return NothingToDoReason;
                }
            }
        }

        /// <summary>
        /// The message only triggers re-evaluation; the real check happens in
        /// CanExecuteFailedReasons.
        /// </summary>
        public void Handle(UndoRedoChangedClientMessage message) => NotifyCanExecuteChanged();

        public override void OnExecute()
        {
            var handler = GetOperationHandler();
            // With no handler nothing runs, but availability is still refreshed below.
            if (handler != null)
            {
                Run(handler);
            }

            // Refreshes availability after the step, because an undo or redo changes what CanUndo
            // and CanRedo report.
            NotifyCanExecuteChanged(true);
        }

        /// <summary>
        /// The screen's undo history; null when no screen of this lock scope answers.
        /// </summary>
        protected OperationHandler GetOperationHandler()
        {
            var request = new OperationHandlerClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, false);
            // Null when no screen of this lock scope filled in the request; both callers check for
            // null before use.
            return request.OperationHandler;
        }
    }

    [Shortcut(ModifierKeys.Control, Key.Z)]
    public abstract class UndoActionBase : UndoRedoActionBase
    {
        protected UndoActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override string NothingToDoReason => "There is nothing to undo.";

        protected override bool CanRun(OperationHandler handler) => handler.CanUndo;

        protected override bool Run(OperationHandler handler) => handler.Undo();
    }

    [Shortcut(ModifierKeys.Control, Key.Y)]
    public abstract class RedoActionBase : UndoRedoActionBase
    {
        protected RedoActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        protected override string NothingToDoReason => "There is nothing to redo.";

        protected override bool CanRun(OperationHandler handler) => handler.CanRedo;

        protected override bool Run(OperationHandler handler) => handler.Redo();
    }
}
