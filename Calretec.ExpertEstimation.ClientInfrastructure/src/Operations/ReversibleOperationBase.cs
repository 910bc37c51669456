using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Operations
{
    /// <summary>
    /// An undoable change on one screen (lock scope). Execute runs it; on success the result holds
    /// the operation that undoes it.
    /// </summary>
    public abstract class ReversibleOperationBase : IReversibleOperation
    {
        /// <summary>
        /// Returned by an action that decided not to go ahead; it is never executed.
        /// </summary>
        public static readonly IReversibleOperation Stop = new StopOperation();

        protected ReversibleOperationBase(Guid lockScope)
        {
            LockScope = lockScope;
        }

        public Guid LockScope { get; }

        public ReversibleOperationResult Execute() => OnExecute();

        public abstract ReversibleOperationResult OnExecute();

        private sealed class StopOperation : ReversibleOperationBase
        {
            public StopOperation() : base(Guid.Empty)
            {
            }

            public override ReversibleOperationResult OnExecute() => new ReversibleOperationResult("The operation was stopped.");
        }
    }

    /// <summary>
    /// The outcome of an operation: the operation that undoes it, or why it failed.
    /// </summary>
    public sealed class ReversibleOperationResult
    {
        public ReversibleOperationResult(IReversibleOperation reversibleOperation)
        {
            ReversibleOperation = reversibleOperation;
        }

        public ReversibleOperationResult(string error)
        {
            Error = error ?? string.Empty;
        }

        /// <summary>
        /// A successful result with nothing to undo: the undo chain ends here.
        /// </summary>
        public static ReversibleOperationResult Stop => new ReversibleOperationResult((IReversibleOperation)null);

        /// <summary>
        /// Undoes the executed operation (null when it failed).
        /// </summary>
        public IReversibleOperation ReversibleOperation { get; }

        public string Error { get; }

        public bool HasError => Error != null;
    }

    /// <summary>
    /// The undo and redo history of one screen: operations run through it can be undone and
    /// redone in order. A failed operation leaves the history unchanged and is reported as an
    /// error alert; each change of the history tells the screen's scope whether undo and redo
    /// are available (UndoRedoChangedClientMessage).
    /// </summary>
    public class OperationHandler
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly Stack<IReversibleOperation> _undo = new Stack<IReversibleOperation>();
        private readonly Stack<IReversibleOperation> _redo = new Stack<IReversibleOperation>();
        private readonly object _lock = new object();

        public OperationHandler(IClientEventBroker clientEventBroker, Guid lockScope)
        {
            _clientEventBroker = clientEventBroker;
            LockScope = lockScope;
        }

        public Guid LockScope { get; }

        public bool CanUndo { get { lock (_lock) return _undo.Count > 0; } }

        public bool CanRedo { get { lock (_lock) return _redo.Count > 0; } }

        /// <summary>
        /// Runs the operation; on success it can be undone and the redo history is dropped.
        /// </summary>
        public ReversibleOperationResult Execute(IReversibleOperation operation)
        {
            if (operation == null) throw new ArgumentNullException(nameof(operation));
            if (ReferenceEquals(operation, ReversibleOperationBase.Stop)) return null;

            var result = Run(operation);
            if (result.HasError) return result;

            lock (_lock)
            {
                if (result.ReversibleOperation != null) _undo.Push(result.ReversibleOperation);
                _redo.Clear();
            }

            PublishUndoRedoChanged();
            return result;
        }

        /// <summary>
        /// Undoes the last operation; false when there is nothing to undo or the undo failed.
        /// </summary>
        public bool Undo() => Move(_undo, _redo);

        /// <summary>
        /// Redoes the last undone operation; false when there is nothing to redo or it failed.
        /// </summary>
        public bool Redo() => Move(_redo, _undo);

        public void Clear()
        {
            lock (_lock)
            {
                _undo.Clear();
                _redo.Clear();
            }

            PublishUndoRedoChanged();
        }

        private bool Move(Stack<IReversibleOperation> from, Stack<IReversibleOperation> to)
        {
            IReversibleOperation operation;
            lock (_lock)
            {
                if (from.Count == 0) return false;
                operation = from.Pop();
            }

            var result = Run(operation);
            if (result.HasError)
            {
                // The failed step stays where it was, so it can be tried again.
                lock (_lock) from.Push(operation);
                return false;
            }

            lock (_lock)
            {
                if (result.ReversibleOperation != null) to.Push(result.ReversibleOperation);
            }

            PublishUndoRedoChanged();
            return true;
        }

        private void PublishUndoRedoChanged() =>
            _clientEventBroker?.PublishClientMessage(new UndoRedoChangedClientMessage(LockScope, CanUndo, CanRedo));

        private ReversibleOperationResult Run(IReversibleOperation operation)
        {
            var result = operation.Execute() ?? new ReversibleOperationResult((IReversibleOperation)null);
            if (result.HasError && !string.IsNullOrEmpty(result.Error))
            {
                _clientEventBroker?.PublishClientMessage(new DisplayAlertClientMessage("Operation failed", result.Error, AlertSeverity.Error));
            }

            return result;
        }
    }
}
