/*
 * Sends a batch of matrix field edits to the matrices command service as one reversible operation
 * that runs under locks. Each UpdateMatrixFieldsRequestDto carries a matrix id, a flags value
 * naming the fields that changed, and the new values. ExecuteWithLocks splits these DTOs by flag
 * into one request list per field and calls UpdateFields once. It then returns a new instance
 * built through the injected Factory with the undo and redo arrays swapped, so running the
 * returned operation restores the old values and its own result reapplies the edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    public class UpdateMatrixFieldsOperation : ReversibleMatricesWithLockingOperation
    {
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly Factory _factory;
        /// <summary>
        /// Holds the new values; _undoRequests holds the previous values for the same ids and
        /// flags. Both arrays are stored as passed in.
        /// </summary>
        private readonly UpdateMatrixFieldsRequestDto[] _requests;
        private readonly UpdateMatrixFieldsRequestDto[] _undoRequests;

        public UpdateMatrixFieldsOperation(IClientEventBroker clientEventBroker,
            ILockManager lockManager, 
            IMatricesCommandService matricesCommandService,
            Factory factory,
            Guid lockScope,
            UpdateMatrixFieldsRequestDto[] requests,
            UpdateMatrixFieldsRequestDto[] undoRequests) : base(clientEventBroker, lockManager, lockScope)
        {
            _matricesCommandService = matricesCommandService;
            _factory = factory;
            _requests = requests;
            _undoRequests = undoRequests;
        }

        /// <summary>
        /// Returns the matrix ids of the requests, or an empty collection when _requests is null.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests?.Select(r => r.Id).ToArray() ?? Array.Empty<Guid>();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            // One DTO with several flags feeds several lists. For example, a DTO with Field =
            // MatrixName | Unit yields one name request and one unit request with the same Id. A
            // value in a DTO is ignored when its flag is not set.
            var request = new UpdateMatrixFieldsRequest
            {
                NameRequests = _requests
                    .Where(r => r.Field.HasFlag(MatrixFields.MatrixName))
                    .Select(r => new UpdateMatrixNameRequestDto(r.Id, r.Name)).ToList(),

                DescriptionRequests = _requests
                    .Where(r => r.Field.HasFlag(MatrixFields.Description))
                    .Select(r => new UpdateMatrixDescriptionRequestDto(r.Id, r.Description)).ToList(),

                UnitRequests = _requests
                    .Where(r => r.Field.HasFlag(MatrixFields.Unit))
                    .Select(r => new UpdateMatrixUnitRequestDto(r.Id, r.Unit)).ToList(),

                DefaultQuantityRequests = _requests
                    .Where(r => r.Field.HasFlag(MatrixFields.DefaultQuantity))
                    .Select(r => new UpdateMatrixDefaultQuantityRequestDto(r.Id, r.DefaultQuantity)).ToList()
            };
            _matricesCommandService.UpdateFields(request);

            // Swapping the arrays makes the returned operation the inverse of this one, reusing
            // the same lock scope.
            return _factory(LockScope, _undoRequests, _requests);
        }

        /// <summary>
        /// Both the builder and ExecuteWithLocks create operations through this delegate. Callers
        /// pass only the scope and the two arrays; the service, broker and lock manager are not
        /// parameters of the delegate.
        /// </summary>
        public delegate UpdateMatrixFieldsOperation Factory(Guid lockScope,
            UpdateMatrixFieldsRequestDto[] requests,
            UpdateMatrixFieldsRequestDto[] undoRequests);
    }
}
