using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
    /// <summary>
    /// Base of the undoable code operations: the code command service call in ExecuteWithLocks
    /// runs while the codes in IdsToLock are locked in this LockScope.
    /// </summary>
    public abstract class ReversibleCodeOperation : ReversibleOperationBase
    {
        private readonly ILockManager _lockManager;

        protected ReversibleCodeOperation(ILockManager lockManager, Guid lockScope, ICodeCommandService codeCommandService) : base(lockScope)
        {
            _lockManager = lockManager;
            CodeCommandService = codeCommandService;
        }

        protected ICodeCommandService CodeCommandService { get; }

        /// <summary>
        /// Ids of the codes that must be locked for the call.
        /// </summary>
        protected abstract IReadOnlyCollection<Guid> IdsToLock { get; }

        public override ReversibleOperationResult OnExecute()
        {
            IReversibleOperation successfulOperation = null;

            // Any code locked by another user fails the whole operation with a message.
            var rejectedLocks = _lockManager.PerformRequestWithLocks(() =>
            {
                successfulOperation = ExecuteWithLocks();
            }, LockScope, IdsToLock).Any();

            if (rejectedLocks)
            {
                return new ReversibleOperationResult("This operation cannot be performed while the codes are being edited.");
            }

            return new ReversibleOperationResult(successfulOperation);
        }

        protected abstract IReversibleOperation ExecuteWithLocks();

        /// <summary>
        /// One error alert per failed item, at most ten.
        /// </summary>
        protected static void AlertUserOfErrors(ResponseBase response)
        {
            foreach (var errorMessage in response.ErrorMessages.Take(10))
            {
                Alert.OfError("Update Code", $"Could not perform update.\n{errorMessage.ErrorMessage}");
            }
        }
    }
}
