/*
 * Creates one empty TakeOff set on the server and returns a remove operation for the new set as
 * its inverse, so undoing the add deletes exactly that set. It runs through the base class's lock
 * flow but locks nothing.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations
{
    public class AddTakeOffSetOperation : ReversibleTakeOffSetOperation
    {
        private readonly RemoveTakeOffSetsOperation.Factory _removeOperationFactory;

        public AddTakeOffSetOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            RemoveTakeOffSetsOperation.Factory removeOperationFactory,
            ITakeOffSetCommandService takeOffSetCommandService,
            Guid lockScope) : base(takeOffSetCommandService, clientEventBroker, lockManager, lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
        }

        /// <summary>
        /// The new set's id is only known after the server call, so there is nothing to lock
        /// beforehand.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => new Guid[0];

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // The request is sent with no fields set.
            var response = TakeOffSetCommandService.AddTakeOffSet(new AddTakeOffSetRequest());

            // The inverse is built from the single id the server returned, within the same lock
            // scope.
            return _removeOperationFactory(LockScope, new[] { response.TakeOffSetId });
        }

        /// <summary>
        /// Callers pass only the lock scope through this delegate.
        /// </summary>
        public delegate AddTakeOffSetOperation Factory(Guid lockScope);
    }
}
