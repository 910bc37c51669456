/*
 * Sends a batch of item-type changes for direct cost schedule items to the command service and
 * returns a RestoreCostScheduleItemItemTypeOperation that can revert them. The service response
 * supplies the undoable operation id and each item's properties before the update. Both go to the
 * restore operation, together with the original requests, so the restore can later hand back an
 * operation that reapplies them. Errors and warnings from the response are shown to the user, but
 * neither one stops the restore operation from being returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations
{
    public class UpdateCostScheduleItemItemTypeOperation : ReversibleScheduleItemWithLockingOperation
    {
        private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
        private readonly RestoreCostScheduleItemItemTypeOperation.Factory _restoreOperationFactory;
        private readonly IReadOnlyList<UpdateDirectCostScheduleItemItemTypesRequestDto> _requests;

        public UpdateCostScheduleItemItemTypeOperation(
            IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IDirectCostScheduleCommandService directCostScheduleCommandService,
            RestoreCostScheduleItemItemTypeOperation.Factory restoreOperationFactory,
            Guid lockScope,
            IReadOnlyList<UpdateDirectCostScheduleItemItemTypesRequestDto> requests)
            : base(clientEventBroker, lockManager, lockScope)
        {
            _directCostScheduleCommandService = directCostScheduleCommandService;
            _restoreOperationFactory = restoreOperationFactory;
            _requests = requests;
        }

        protected override IReadOnlyCollection<Guid> IdsToLock
        {
            get
            {
                return _requests.Select((UpdateDirectCostScheduleItemItemTypesRequestDto r) => r.Id).ToArray();
            }
        }

        public IReadOnlyList<UpdateDirectCostScheduleItemItemTypesRequestDto> Requests
        {
            get
            {
                // Returns a new list on each read, so changes made by callers do not reach the
                // requests sent to the service.
                return _requests.ToList<UpdateDirectCostScheduleItemItemTypesRequestDto>();
            }
        }

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (!_requests.Any<UpdateDirectCostScheduleItemItemTypesRequestDto>())
            {
                return ReversibleOperationBase.Stop;
            }
            UpdateDirectCostScheduleItemTypesResponse response = _directCostScheduleCommandService.UpdateItemTypes(new UpdateDirectCostScheduleItemTypesRequest()
            {
                UpdateItemTypesRequests = _requests.ToList<UpdateDirectCostScheduleItemItemTypesRequestDto>()
            });
            // Unlike the state and matrix operations, this method has no Success check. Failed
            // items are only reported, and the restore operation is built regardless.
            if (response.FailedUpdatedItems.Any<KeyValuePair<Guid, string[]>>())
            {
                ReversibleScheduleItemOperation.AlertUserOfErrors(response.FailedUpdatedItems);
            }
            if (response.UpdatedItemWithWarnings.Any<KeyValuePair<Guid, string[]>>())
            {
                AlertUserOfWarnings(response.UpdatedItemWithWarnings);
            }
            // The restore locks the keys of ItemPropertiesBeforeUpdate rather than the request
            // ids, and it returns Stop if that dictionary is empty.
            return _restoreOperationFactory(LockScope, response.UndoableOperationId, response.ItemPropertiesBeforeUpdate, _requests);
        }

        public delegate UpdateCostScheduleItemItemTypeOperation Factory(Guid lockScope, IReadOnlyList<UpdateDirectCostScheduleItemItemTypesRequestDto> requests);
    }
}
