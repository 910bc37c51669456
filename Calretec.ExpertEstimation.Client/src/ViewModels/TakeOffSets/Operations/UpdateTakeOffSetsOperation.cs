/*
 * Reversible bulk update of selected fields on several take off sets. It locks every request id
 * and sends all requests in one UpdateFields call. It returns the same operation type with the
 * request and undo lists swapped. Undo and redo are therefore the same code run with the two lists
 * exchanged. UpdateTakeOffSetsOperationBuilder is what assembles the matched lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    /// <summary>
    /// Updates whatever fields are passed in the take off sets in <see cref="UpdateTakeOffSetsRequest.Requests"/>.
    /// </summary>
    public class UpdateTakeOffSetsOperation : ReversibleTakeOffSetOperation
    {
        private readonly Factory _factory;
        private readonly IReadOnlyList<UpdateTakeOffSetRequest> _requests;
        private readonly IReadOnlyList<UpdateTakeOffSetRequest> _undoRequests;

        public UpdateTakeOffSetsOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            Factory factory,
            Guid lockScope,
            List<UpdateTakeOffSetRequest> requests, 
            List<UpdateTakeOffSetRequest> undoRequests)
            : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _factory = factory;
            _requests = requests;
            _undoRequests = undoRequests;
        }

        /// <summary>
        /// Locks only the ids in the forward requests. When running as the undo, these are the same
        /// sets, now being reverted.
        /// </summary>
        protected override System.Collections.Generic.IReadOnlyCollection<Guid> IdsToLock =>
            _requests.Select(i => i.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // Unlike the single-field operations, this sends the batch even when the request list
            // is empty.
            var requests = new UpdateTakeOffSetsRequest { Requests = _requests.ToArray() };
            TakeOffSetCommandService.UpdateFields(requests);
            // The lists are copied with ToList so the new operation gets its own List instances,
            // with the undo requests in the forward position.
            return _factory.Invoke(LockScope, _undoRequests.ToList(), _requests.ToList());
        }

        public delegate UpdateTakeOffSetsOperation Factory(
            Guid lockScope, 
            List<UpdateTakeOffSetRequest> requests, 
            List<UpdateTakeOffSetRequest> undoRequests);
    }
}
