/*
 * Undoes a move of overhead cost schedule items by asking the command service to put them back,
 * using the saved per-item details and line number. CanExecuteFailedReasons yields the base
 * reasons plus two local checks, for held locks and for items that would be left as orphans, and
 * OnExecute refuses to run while any reason exists. The service response is then checked for four
 * failure conditions, and each one becomes an InvalidOperationException with a readable message.
 * Only when all four checks pass does it return a MoveScheduleItemOperation built from the same
 * item ids and line number, so redoing repeats the original move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    public class RevertMoveScheduleItemOperation : ReversibleScheduleItemOperation
    {
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        /// <summary>
        /// Ids of the items the original move carried; they feed the lock check, the orphan check,
        /// the revert request and the redo move.
        /// </summary>
        private readonly List<Guid> _costScheduleItemIds;
        private readonly MoveScheduleItemOperation.Factory _factory;
        private readonly ILockManager _lockManager;
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

        public IDictionary<Guid, RevertMoveItemDetailsDto> ItemProperties { get; }
        public int LineNumber { get; }

        public RevertMoveScheduleItemOperation(IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            Guid lockScope, IDictionary<Guid, RevertMoveItemDetailsDto> itemProperties,
            List<Guid> costScheduleItemIds, int lineNumber, MoveScheduleItemOperation.Factory factory,
            ILockManager lockManager, IOverheadCostScheduleProvider overheadCostScheduleProvider) : base(lockScope)
        {
            ItemProperties = itemProperties;
            LineNumber = lineNumber;
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _costScheduleItemIds = costScheduleItemIds;
            _factory = factory;
            _lockManager = lockManager;
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
        }

        /// <summary>
        /// Reasons are yielded lazily, so each enumeration queries the lock manager and the
        /// provider again and reflects their state at that moment.
        /// </summary>
        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // Any result from the lock manager for the moved ids under this lock scope blocks
                // the undo.
                if (_lockManager.CheckLocalLocks(_costScheduleItemIds, LockScope).Any())
                {
                    yield return "Cannot move items that are currently locked.";
                }

                // Items that are not part of the move; the query is deferred, so each use below
                // evaluates it again.
                var nonMovedItems = _overheadCostScheduleProvider.Items.Where(i => !_costScheduleItemIds.Contains(i.Id));

                // An item that stays put and has a parent is an orphan when its parent does not
                // also stay. For example, with parent A and child B, moving only A leaves B, whose
                // parent A is not among the non-moved items, so the reason is yielded. Root items
                // have Guid.Empty as ParentId and are skipped.
                if (nonMovedItems.Where(i => i.ParentId != Guid.Empty).ToList()
                    .Where(i => !nonMovedItems.Any(nmi => nmi.Id == i.ParentId)).Any())
                {
                    yield return "Cannot move items that will create orphan child items.";
                }
            }
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Only the first reason becomes the exception message; getting it enumerates the
            // reasons a second time.
            if (CanExecuteFailedReasons.Any())
                throw new InvalidOperationException(CanExecuteFailedReasons.First());

            var response = _overheadCostScheduleCommandService.RevertMove(
                new OverheadCostScheduleRevertMoveRequest
                {
                    LineNumber = LineNumber,
                    ItemProperties = (Dictionary<Guid, RevertMoveItemDetailsDto>)ItemProperties,
                    OriginalMovedCostScheduleItemIds = _costScheduleItemIds
                });

            // The server reports conditions the client checks cannot see, such as values changed
            // since the move. They are checked in this order, and the first one found throws, so
            // no redo operation is returned.
            if (response.WillLeaveOrphanChildItems)
            {
                throw new InvalidOperationException(
                    "The undo operation could not be completed as it would leave orphaned child items.");
            }

            if(response.IncompatibleLineNumbers.Any())
                throw new InvalidOperationException(
                    $"{response.IncompatibleLineNumbers.Count()} lines had values that have changed since the Move operation was completed, making the Undo operation invalid.");

            if (response.RemovedLines > 0)
            {
                throw new InvalidOperationException(
                    $"{response.RemovedLines} required lines have been removed from the schedule, making the Undo operation invalid.");
            }
            if (response.RemovedParentLines > 0)
            {
                throw new InvalidOperationException(
                    $"{response.RemovedParentLines} required parent lines have been removed from the schedule, making the Undo operation invalid.");
            }

            // The redo step moves the same items to the same line number under the same lock
            // scope.
            return new ReversibleOperationResult(_factory(LockScope,
                new OverheadCostScheduleMoveRequest
                {
                    CostScheduleItemIds = _costScheduleItemIds,
                    LineNumber = LineNumber
                }));
        }

        public delegate RevertMoveScheduleItemOperation Factory(Guid lockScope,
            IDictionary<Guid, RevertMoveItemDetailsDto> itemProperties, List<Guid> costScheduleItemIds, int lineNumber);
    }
}
