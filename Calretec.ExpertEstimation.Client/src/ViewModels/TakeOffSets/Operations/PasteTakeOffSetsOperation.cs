/*
 * Sends a batch of paste requests to the server in one call and returns a remove operation for the
 * sets the server reports as pasted. When no pasted ids come back, it returns Stop instead, so no
 * undo is built for a paste that produced nothing. No lock is requested.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public class PasteTakeOffSetsOperation : ReversibleTakeOffSetOperation
    {
        private readonly RemoveTakeOffSetsOperation.Factory _removeOperationFactory;
        /// <summary>
        /// Converted to a list only when executed.
        /// </summary>
        private readonly TakeOffSetPasteRequest[] _items;

        public PasteTakeOffSetsOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            System.Guid lockScope,
            RemoveTakeOffSetsOperation.Factory removeOperationFactory,
            TakeOffSetPasteRequest[] items) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _items = items;
        }

        /// <summary>
        /// Pasted sets get their ids from the server, so nothing can be locked in advance.
        /// </summary>
        protected override IReadOnlyCollection<System.Guid> IdsToLock => new System.Guid[0];

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = TakeOffSetCommandService.PasteTakeOffSets(new PasteTakeOffSetsRequest
            {
                TakeOffSetPasteRequests = _items.ToList()
            });

            // Checks the ids the server returned, not the number of requested items, so a paste
            // that the server accepted only partly is undone only for the ids it reports.
            if (((IReadOnlyCollection<System.Guid>) response.PastedTakeOffSetIds).IsNullOrEmpty())
            {
                return ReversibleOperationBase.Stop;
            }

            // The returned ids go straight into the remove operation, so undoing removes exactly
            // these sets.
            return _removeOperationFactory(LockScope, response.PastedTakeOffSetIds);
        }

        public delegate PasteTakeOffSetsOperation Factory(System.Guid lockScope, TakeOffSetPasteRequest[] items);
    }
}
