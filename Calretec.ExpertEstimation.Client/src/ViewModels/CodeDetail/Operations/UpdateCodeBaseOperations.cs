using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Code;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeDetail.Operations
{
    /// <summary>
    /// Base of the batch code field updates: Requests carry the new values and UndoRequests the
    /// previous ones; the undo operation is the same update with the two lists swapped.
    /// </summary>
    public abstract class UpdateCodeBaseOperations<TRequest> : ReversibleCodeOperation
        where TRequest : UpdateCodeRequest
    {
        private readonly List<TRequest> _undoRequests;

        protected UpdateCodeBaseOperations(ILockManager lockManager, Guid lockScope, ICodeCommandService codeCommandService,
            IReadOnlyList<TRequest> requests, IEnumerable<TRequest> undoRequests)
            : base(lockManager, lockScope, codeCommandService)
        {
            Requests = requests;
            _undoRequests = undoRequests.ToList();
        }

        protected IReadOnlyList<TRequest> Requests { get; }

        protected IReadOnlyList<TRequest> UndoRequests => _undoRequests;

        protected override IReadOnlyCollection<Guid> IdsToLock => Requests.Select(r => r.Id).Distinct().ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (!Requests.Any())
            {
                return Stop;
            }

            var response = GetUpdateResponse();
            if (!response.Success)
            {
                AlertUserOfErrors(response);

                // Codes the server did not change have nothing to undo.
                var failedIds = new HashSet<Guid>(response.ErrorMessages.Select(m => m.Id));
                _undoRequests.RemoveAll(r => failedIds.Contains(r.Id));
            }

            return _undoRequests.Any() ? GetUndoOperation() : Stop;
        }

        protected abstract ResponseBase GetUpdateResponse();

        protected abstract IReversibleOperation GetUndoOperation();
    }
}
