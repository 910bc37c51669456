/*
 * Sends all description changes in one server request. It returns a new instance of itself with
 * the new and old values swapped, so undo applies the old descriptions and undoing that restores
 * the new ones. Locks cover the ids of the requests being applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public class UpdateTakeOffSetDescriptionOperation : ReversibleTakeOffSetOperation
    {
        /// <summary>
        /// Factory of this class's own type, used to build the mirrored inverse.
        /// </summary>
        private readonly Factory _factory;
        private readonly UpdateTakeOffSetDescriptionRequest[] _requests;
        /// <summary>
        /// Holds the previous values, which are not sent on this execution and become the next
        /// operation's requests.
        /// </summary>
        private readonly UpdateTakeOffSetDescriptionRequest[] _undoRequests;

        public UpdateTakeOffSetDescriptionOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            Factory factory,
            UpdateTakeOffSetDescriptionRequest[] requests,
            UpdateTakeOffSetDescriptionRequest[] undoRequests,
            Guid lockScope) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _factory = factory;
            _requests = requests;
            _undoRequests = undoRequests;
        }

        /// <summary>
        /// The inverse locks the ids of its own requests, which were the undo requests here.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(i => i.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // An empty request list skips the server call, but a swapped inverse is still
            // returned.
            if (_requests.Any())
            {
                TakeOffSetCommandService.UpdateDescription(new UpdateDescriptionRequest
                {
                    UpdateDescriptionRequests = _requests.ToList()
                });
            }

            // The delegate's parameter order is requests then undoRequests, so passing the undo
            // list first swaps them.
            return _factory.Invoke(LockScope, _undoRequests, _requests);
        }

        public delegate UpdateTakeOffSetDescriptionOperation Factory(Guid lockScope,
            UpdateTakeOffSetDescriptionRequest[] requests,
            UpdateTakeOffSetDescriptionRequest[] undoRequests);
    }
}
