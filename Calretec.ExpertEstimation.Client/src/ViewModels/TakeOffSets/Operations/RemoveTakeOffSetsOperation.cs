/*
 * Deletes TakeOff sets by id while holding locks on those ids. The server answers with re-insert
 * models describing what it removed, and these seed the undo, a ReInsertTakeOffSetsOperation. When
 * no models come back, the user sees an error alert with the server's reasons and Stop is
 * returned, leaving nothing to undo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public class RemoveTakeOffSetsOperation : ReversibleTakeOffSetOperation
    {
        private readonly ReInsertTakeOffSetsOperation.Factory _insertOperationFactory;
        private readonly IReadOnlyCollection<Guid> _idsToRemove;

        public RemoveTakeOffSetsOperation(
            ITakeOffSetCommandService takeOffSetCommandService,
            ReInsertTakeOffSetsOperation.Factory insertOperationFactory,
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            Guid lockScope,
            IReadOnlyCollection<Guid> idsToRemove) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _insertOperationFactory = insertOperationFactory;
            _idsToRemove = idsToRemove;
        }

        /// <summary>
        /// The same ids that are removed are locked, so no other editor holds them during the
        /// delete.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _idsToRemove;

        protected override IReversibleOperation ExecuteWithLocks()
        {
            var response = TakeOffSetCommandService.RemoveTakeOffSets(new RemoveTakeOffSetsRequest
            {
                Ids = _idsToRemove.ToList()
            });
            // Success means at least one re-insert model came back. If only some ids were removed,
            // no alert is shown and the undo covers just those models.
            var deleted = response.ReInsertModels.Any();
            if (!deleted)
            {
                // Shows at most the first ten rejection reasons, one per line. With 15 reasons,
                // reasons 1 to 10 are joined by a comma and a newline, and the other five are
                // dropped.
                Alert.OfError("Remove TakeOff Set",
                    $"Could not remove TakeOff set.\n{string.Join(",\n", response.ReasonsWhyDeleteWasRejected.Take(10))}");
            }

            // Stop is returned only on the rejected path, after the alert.
            return deleted ? _insertOperationFactory(LockScope, response.ReInsertModels.ToArray()) : Stop;
        }

        public delegate RemoveTakeOffSetsOperation Factory(Guid lockScope, IReadOnlyCollection<Guid> idsToRemove);
    }
}
