/*
 * Restores sets from the re-insert models that RemoveTakeOffSetsOperation receives from the
 * server, locking their ids first. It returns a new remove operation for the ids the server
 * reports as re-inserted. Together with the remove operation it forms a pair in which each one's
 * inverse is the other.
 */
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
    public class ReInsertTakeOffSetsOperation : ReversibleTakeOffSetOperation
    {
        private readonly RemoveTakeOffSetsOperation.Factory _removeOperationFactory;
        /// <summary>
        /// Each model supplies the Id that is locked, and the whole array is sent as the re-insert
        /// payload.
        /// </summary>
        private readonly TakeOffSetReinsertModel[] _itemsToInsert;

        public ReInsertTakeOffSetsOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            RemoveTakeOffSetsOperation.Factory removeOperationFactory,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            System.Guid lockScope,
            TakeOffSetReinsertModel[] itemsToInsert) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _itemsToInsert = itemsToInsert;
        }

        /// <summary>
        /// Locks the ids of the sets being brought back; the array is rebuilt each time the
        /// property is read.
        /// </summary>
        protected override IReadOnlyCollection<System.Guid> IdsToLock => _itemsToInsert.Select(i => i.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = TakeOffSetCommandService.ReInsertTakeOffSets(new ReInsertTakeOffSetsRequest
            {
                TakeOffSetReinsertModels = _itemsToInsert.ToList()
            });

            // Uses the ids from the response, not from the models, so the next undo removes what
            // the server actually re-inserted.
            return _removeOperationFactory(LockScope, response.ReinsertedTakeOffSetIds);
        }

        public delegate ReInsertTakeOffSetsOperation Factory(System.Guid lockScope, TakeOffSetReinsertModel[] itemsToInsert);
    }
}
