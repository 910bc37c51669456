/*
 * Sends a batch of matrix description changes to the matrices command service while the matrices
 * being changed are locked, and returns the operation that reverses it. The factory builds that
 * reverse with the old descriptions as its requests and this operation's requests as its undo.
 * Running the reverse therefore restores the old text, and its own reverse reapplies the change.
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
    /// <summary>
    /// Sends matrix description changes while the affected matrices are locked. It returns the
    /// inverse operation (the old descriptions), which can itself be reversed to redo the change.
    /// </summary>
    public class UpdateMatrixDescriptionOperation : ReversibleMatricesWithLockingOperation
    {
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly Factory _factory;
        private readonly UpdateMatrixDescriptionRequestDto[] _requests;
        /// <summary>
        /// A copy of the given undo array, so removing refused matrices does not touch the caller's
        /// array.
        /// </summary>
        private readonly List<UpdateMatrixDescriptionRequestDto> _undoRequests;

        public UpdateMatrixDescriptionOperation(IClientEventBroker clientEventBroker,
            ILockManager lockManager,
            IMatricesCommandService matricesCommandService,
            Factory factory,
            Guid lockScope,
            UpdateMatrixDescriptionRequestDto[] requests,
            UpdateMatrixDescriptionRequestDto[] undoRequests) : base(clientEventBroker, lockManager, lockScope)
        {
            _matricesCommandService = matricesCommandService;
            _factory = factory;
            _requests = requests;
            _undoRequests = new List<UpdateMatrixDescriptionRequestDto>(undoRequests);
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // An empty batch makes no server call and returns Stop.
            if (!_requests.Any())
            {
                return Stop;
            }

            var response = _matricesCommandService.UpdateDescription(new UpdateDescriptionRequest
            {
                Requests = _requests.ToList()
            });

            if (!response.Success)
            {
                // Matrices the server refused keep their description, so they leave the undo.
                foreach (var error in response.ErrorMessages.Take(10))
                {
                    // Only the first ten errors raise an alert; the removal below still checks the
                    // full error list.
                    Alert.OfError("Update Item", $"Could not perform update.\n{error.ErrorMessage}");
                }

                _undoRequests.RemoveAll(r => response.ErrorMessages.Any(e => e.Id == r.Id));
            }

            // The arguments are swapped: with requests [A to "new"] and undo [A to "old"], the
            // returned operation sends [A to "old"] and holds [A to "new"] as its undo.
            return _factory(LockScope, _undoRequests.ToArray(), _requests);
        }

        public delegate UpdateMatrixDescriptionOperation Factory(Guid lockScope,
            UpdateMatrixDescriptionRequestDto[] requests,
            UpdateMatrixDescriptionRequestDto[] undoRequests);
    }
}
