/*
 * Reversible rename of one or more take off sets. It locks every id in the requests, then sends
 * all of them in a single UpdateName call. It returns a new operation of the same type with the
 * request and undo arrays swapped. Running that result writes back the old names, and its own
 * result swaps the arrays again, which gives redo.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    /// <summary>
    /// Updates a take off sets Name property.
    /// </summary>
    public class UpdateTakeOffSetNameOperation : ReversibleTakeOffSetOperation
    {
        private readonly Factory _factory;
        private readonly UpdateTakeOffSetNameRequest[] _requests;
        private readonly UpdateTakeOffSetNameRequest[] _undoRequests;

        public UpdateTakeOffSetNameOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            Factory factory,
            UpdateTakeOffSetNameRequest[] requests, 
            UpdateTakeOffSetNameRequest[] undoRequests,
            Guid lockScope)
            : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _factory = factory;
            _requests = requests;
            _undoRequests = undoRequests;
        }

        /// <summary>
        /// Locks exactly the sets named in the forward requests. When run as the undo, these are
        /// the sets being restored.
        /// </summary>
        protected override System.Collections.Generic.IReadOnlyCollection<Guid> IdsToLock =>
            _requests.Select(i => i.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With no requests the service is not called, but an inverse operation is still
            // returned.
            if (_requests.Any())
            {
                var updateRequest = new UpdateNameRequest { UpdateNameRequests = _requests.ToList() };
                TakeOffSetCommandService.UpdateName(updateRequest);
            }

            // The arguments are swapped, so the returned operation's forward requests are the old
            // names.
            return _factory.Invoke(LockScope, _undoRequests, _requests);
        }

        public delegate UpdateTakeOffSetNameOperation Factory(
            Guid lockScope, 
            UpdateTakeOffSetNameRequest[] requests, 
            UpdateTakeOffSetNameRequest[] undoRequests);
    }
}
