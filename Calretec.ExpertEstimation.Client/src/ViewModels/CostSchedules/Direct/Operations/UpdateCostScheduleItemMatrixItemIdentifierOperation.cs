/*
 * Sends a batch of matrix item identifier changes for direct cost schedule items to the command
 * service. When the whole batch succeeds, it returns a new instance of the same type with the
 * request and undo lists swapped, so the returned operation reverts the change and its own result
 * reapplies it. If the service reports failure, the user is alerted and Stop is returned, so no
 * reverse operation is produced for any item in the batch. Locks cover the ids in the request
 * list.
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
    public class UpdateCostScheduleItemMatrixItemIdentifierOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly UpdateCostScheduleItemMatrixItemIdentifierOperation.Factory _updateOperationFactory;
        private readonly IReadOnlyList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> _requests;
        /// <summary>
        /// Copied into a list at construction, so later changes to the caller's sequence are not
        /// seen.
        /// </summary>
        private readonly List<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> _undoRequests;

        public UpdateCostScheduleItemMatrixItemIdentifierOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            UpdateCostScheduleItemMatrixItemIdentifierOperation.Factory updateOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> requests,
            IEnumerable<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> undoRequests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _updateOperationFactory = updateOperationFactory;
            _requests = requests;
            _undoRequests = undoRequests.ToList();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock
        {
            get
            {
                return _requests.Select((UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto r) => r.Id).ToArray<Guid>();
            }
        }

        public IReadOnlyList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> Requests
        {
            get
            {
                // Each read returns a new list, so callers cannot change what is sent.
                return _requests.ToList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto>();
            }
        }

        public IReadOnlyList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> UndoRequests
        {
            get
            {
                // A read-only view of the copy made in the constructor; nothing in this class
                // modifies it.
                return _undoRequests.AsReadOnly();
            }
        }

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (!_requests.Any<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto>())
            {
                return ReversibleOperationBase.Stop;
            }
            UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse response = _directCostScheduleCommandService.UpdateMatrixItemIdentifiers(new UpdateDirectCostScheduleMatrixItemIdentifiersRequest()
            {
                Requests = _requests.ToList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto>()
            });
            // Success is all-or-nothing here. Unlike the item-state operation, failed items are
            // not trimmed from the undo list, and a failed response yields no reverse operation at
            // all.
            if (response.Success)
            {
                // Swapping the lists makes the reverse operation send the undo requests and keep
                // the original requests as its own undo list.
                return _updateOperationFactory(LockScope, _undoRequests, _requests);
            }
            ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);

            return ReversibleOperationBase.Stop;
        }

        public delegate UpdateCostScheduleItemMatrixItemIdentifierOperation Factory(
            Guid lockScope, 
            IReadOnlyList<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> requests, 
            IEnumerable<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> undoRequests);
    }
}
