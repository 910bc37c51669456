/*
 * Undoes an item-type change on direct cost schedule items by sending the saved pre-change values
 * back to the command service. It then returns the update operation that reapplies the change, so
 * the two types form an undo/redo pair. It is built from what
 * UpdateCostScheduleItemItemTypeOperation gets back from the service: the undoable operation id
 * and each item's previous values, plus the original update requests. The items it locks are the
 * keys of the saved values, not the ids in the reapply requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    public class RestoreCostScheduleItemItemTypeOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly UpdateCostScheduleItemItemTypeOperation.Factory _updateOperationFactory;
        private readonly Guid _undoableOperationId;
        /// <summary>
        /// Previous values keyed by item id. This must be a Dictionary instance, because
        /// ExecuteWithLocks casts it to one and the cast throws otherwise.
        /// </summary>
        private readonly IDictionary<Guid, RevertDirectCostScheduleItemTypeDto> _revertTypes;
        /// <summary>
        /// The original update requests, replayed unchanged as the redo operation.
        /// </summary>
        private readonly IEnumerable<UpdateDirectCostScheduleItemItemTypesRequestDto> _undoRequests;

        public RestoreCostScheduleItemItemTypeOperation(IClientEventBroker clientEventBroker, ILockManager lockManager, IDirectCostScheduleCommandService directCostScheduleCommandService, UpdateCostScheduleItemItemTypeOperation.Factory updateOperationFactory, Guid lockScope, Guid undoableOperationId, IDictionary<Guid, RevertDirectCostScheduleItemTypeDto> revertTypes, IEnumerable<UpdateDirectCostScheduleItemItemTypesRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _undoableOperationId = undoableOperationId;
            _revertTypes = revertTypes;
            _undoRequests = undoRequests;
        }

        protected override IReadOnlyCollection<Guid> IdsToLock
        {
            get
            {
                return _revertTypes.Keys.ToArray<Guid>();
            }
        }

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // With no saved values there is nothing to restore, so no service call is made and
            // Stop is returned instead of a redo operation.
            if (!_revertTypes.Any<KeyValuePair<Guid, RevertDirectCostScheduleItemTypeDto>>())
            {
                return ReversibleOperationBase.Stop;
            }
            _directCostScheduleCommandService.RestoreItemTypes(new RestoreDirectCostScheduleItemTypesRequest(_undoableOperationId, (Dictionary<Guid, RevertDirectCostScheduleItemTypeDto>)_revertTypes));
            // The redo operation keeps the same lock scope and gets an array copy of the requests.
            return _updateOperationFactory(LockScope, _undoRequests.ToArray<UpdateDirectCostScheduleItemItemTypesRequestDto>());
        }

        public delegate RestoreCostScheduleItemItemTypeOperation Factory(Guid lockScope, Guid undoableOperationId, IDictionary<Guid, RevertDirectCostScheduleItemTypeDto> revertTypes, IEnumerable<UpdateDirectCostScheduleItemItemTypesRequestDto> undoRequests);
    }
}
