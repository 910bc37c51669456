/*
 * Runs a fixed list of reversible operations as one operation and returns one aggregate that
 * undoes them all. The optional check runs first; if it reports false, nothing executes and its
 * reason becomes the failed result. Children then execute in list order, and the first child with
 * an error ends the run with that child's result. On success each child's undo operation is
 * collected and the list is reversed, so for A, B, C the returned aggregate runs the undos of C,
 * B, A under the same lock scope and check.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Operations
{
    public sealed class AggregateReversibleOperation : ReversibleOperationBase
    {
        private readonly IReadOnlyCollection<IReversibleOperation> _operations;
        private readonly IOperationCanExecuteCheck _operationCanExecuteCheck;

        public AggregateReversibleOperation(
            System.Guid lockScope,
            IReadOnlyCollection<IReversibleOperation> operations,
            IOperationCanExecuteCheck operationCanExecuteCheck = null) 
            : base(lockScope)
        {
            _operations = operations;
            _operationCanExecuteCheck = operationCanExecuteCheck;
        }

        public override ReversibleOperationResult OnExecute()
        {
            string failureReason = null;
            // With no check supplied, ?. gives null, which is not equal to false, so execution
            // goes ahead.
            if (_operationCanExecuteCheck?.CanExecute(out failureReason) == false)
            {
                return new ReversibleOperationResult(failureReason);
            }
            
            var undoOperations = new List<IReversibleOperation>(_operations.Count);
            foreach (var operation in _operations)
            {
                var operationResult = operation.Execute();
                if (operationResult.HasError)
                {
                    return operationResult;
                }
                undoOperations.Add(operationResult.ReversibleOperation);
            }
            // Undo runs in the opposite order to execution, so the last change made is the first
            // one taken back.
            undoOperations.Reverse();
            var result = new AggregateReversibleOperation(LockScope, undoOperations.ToArray(), _operationCanExecuteCheck);

            return new ReversibleOperationResult(result);
        }
    }
}
