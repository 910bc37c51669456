/*
 * Sends a move request for overhead schedule items to the command service and, on success, returns
 * an undo built from the response's item properties, the moved ids and the target line number.
 * Before any server call, execution reads CanExecuteFailedReasons, which adds a local-lock check
 * on the moved ids to the base reasons. The first reason found is returned as the result. After
 * the call, the response is checked for orphaned child items before its general success flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Moves overhead schedule items to a line. The server records each moved item's details,
    /// which the undo (RevertMoveScheduleItemOperation) sends back.
    /// </summary>
    public class MoveScheduleItemOperation : ReversibleScheduleItemOperation
    {
        private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
        private readonly RevertMoveScheduleItemOperation.Factory _revertFactory;
        private readonly ILockManager _lockManager;
        private readonly OverheadCostScheduleMoveRequest _request;

        /// <summary>
        /// Delegate with the per-call constructor arguments, the lock scope and the move request.
        /// </summary>
        public delegate MoveScheduleItemOperation Factory(Guid lockScope, OverheadCostScheduleMoveRequest request);

        public MoveScheduleItemOperation(IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
            RevertMoveScheduleItemOperation.Factory revertFactory, ILockManager lockManager,
            Guid lockScope, OverheadCostScheduleMoveRequest request) : base(lockScope)
        {
            _overheadCostScheduleCommandService = overheadCostScheduleCommandService;
            _revertFactory = revertFactory;
            _lockManager = lockManager;
            _request = request;
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // Counts as locked only when CheckLocalLocks returns an entry for the requested
                // ids in this lock scope; because the getter is an iterator, the check runs again
                // on each enumeration.
                if (_lockManager.CheckLocalLocks(_request.CostScheduleItemIds, LockScope).Any())
                {
                    yield return "Cannot move items that are currently locked.";
                }
            }
        }

        public override ReversibleOperationResult OnExecute()
        {
            // FirstOrDefault stops the iterator at the first reason, so the lock check is skipped
            // when a base reason already exists; null means there is no reason.
            var reason = CanExecuteFailedReasons.FirstOrDefault();
            if (reason != null)
            {
                return new ReversibleOperationResult(reason);
            }

            var response = _overheadCostScheduleCommandService.Move(_request);

            // Checked before Success, so a response that flags orphans returns this message
            // whatever its Success value.
            if (response.WillLeaveOrphanChildItems)
            {
                return new ReversibleOperationResult("Cannot move items that will create orphan child items.");
            }

            if (!response.Success)
            {
                return new ReversibleOperationResult(string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage)));
            }

            // ToList gives the undo its own list of the requested ids.
            return new ReversibleOperationResult(_revertFactory(LockScope, response.ItemProperties,
                _request.CostScheduleItemIds.ToList(), _request.LineNumber));
        }
    }
}
