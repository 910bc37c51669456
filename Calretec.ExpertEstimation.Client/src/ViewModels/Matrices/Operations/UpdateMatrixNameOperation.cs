/*
 * Renames matrices through the matrices command service as a reversible operation that runs under
 * locks. When there are any requests, it sends them all in one UpdateName call, alerts the user
 * about failures, and drops the failed ids from the undo list. It then returns a new operation
 * from the Factory with undo and redo swapped. With no requests it returns the base Stop value
 * without calling the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    public class UpdateMatrixNameOperation : ReversibleMatricesWithLockingOperation
    {
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly Factory _factory;
        private readonly UpdateMatrixNameRequestDto[] _requests;
        private readonly List<UpdateMatrixNameRequestDto> _undoRequests;

        public UpdateMatrixNameOperation(IClientEventBroker clientEventBroker, 
            ILockManager lockManager,
            Guid lockScope,
            IMatricesCommandService matricesCommandService,
            Factory factory, 
            UpdateMatrixNameRequestDto[] requests,
            UpdateMatrixNameRequestDto[] undoRequests) : base(clientEventBroker, lockManager, lockScope)
        {
            _matricesCommandService = matricesCommandService;
            _factory = factory;
            _requests = requests;
            // Copied into a list so that failed ids can be removed without changing the caller's
            // array.
            _undoRequests = new List<UpdateMatrixNameRequestDto>(undoRequests);
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            if (_requests.Any())
            {
                var response = _matricesCommandService.UpdateName(new UpdateNameRequest
                {
                    Requests = _requests.ToList()
                });

                // Example: three renames are sent and one id is reported as failed. The user sees
                // one alert, and the returned inverse operation holds two undo requests, so undo
                // does not write back a name for a matrix that was never renamed.
                if (!response.Success)
                {
                    AlertUserOfErrors(response.FailedUpdatedItems);
                    RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
                }                

                // The undo list, minus any failures, becomes the inverse operation's requests, and
                // the original requests become its undo list.
                return _factory(LockScope, _undoRequests.ToArray(), _requests);
            }

            return Stop;
        }

        private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
        {
            foreach (var failedUpdatedItem in failedItems)
            {
                _undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
            }
        }

        private static void AlertUserOfErrors(IDictionary<Guid, string[]> failedItems)
        {
            // At most ten alerts are raised, one per failed matrix, each listing that item's
            // messages separated by commas and line breaks. RemoveFailedItemsFromUndoRequest still
            // handles every failed id.
            foreach (var failedItem in failedItems.Take(10))
            {
                Alert.OfError(
                    "Update Item",
                    $"Could not perform update.\n{string.Join(",\n", failedItem.Value)}");
            }
        }

        public delegate UpdateMatrixNameOperation Factory
        (
            Guid lockScope,
            UpdateMatrixNameRequestDto[] requests,
            UpdateMatrixNameRequestDto[] undoRequests
        );
    }
}
