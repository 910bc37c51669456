/*
 * Changes the units of matrices through the matrices command service as a reversible operation
 * that runs under locks on the requested ids. ExecuteWithLocks sends all requests in one
 * UpdateUnit call. It then returns a new operation from the Factory with the undo and redo arrays
 * swapped, so running the result puts back the previous units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Client.ViewModels.Matrices.Operations
{
    public class UpdateMatrixUnitOperation : ReversibleMatricesWithLockingOperation
    {
        private readonly IMatricesCommandService _matricesCommandService;
        private readonly Factory _factory;
        private readonly UpdateMatrixUnitRequestDto[] _requests;
        private readonly UpdateMatrixUnitRequestDto[] _undoRequests;

        public UpdateMatrixUnitOperation(IClientEventBroker clientEventBroker, 
            ILockManager lockManager,
            Guid lockScope,
            IMatricesCommandService matricesCommandService,
            Factory factory, 
            UpdateMatrixUnitRequestDto[] requests, 
            UpdateMatrixUnitRequestDto[] undoRequests) : base(clientEventBroker, lockManager, lockScope)
        {
            _matricesCommandService = matricesCommandService;
            _factory = factory;
            _requests = requests;
            _undoRequests = undoRequests;
        }

        /// <summary>
        /// Lock ids come from the new-value requests only.
        /// </summary>
        protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

        protected override IReversibleOperation ExecuteWithLocks()
        {
            _matricesCommandService.UpdateUnit(new UpdateUnitRequest
            {
                Requests = _requests.ToList()
            });

            // The inverse reuses LockScope, and the original requests become its undo list.
            return _factory(LockScope, _undoRequests, _requests);
        }

        /// <summary>
        /// Returned operations are created through this delegate from the scope and the two arrays
        /// alone; the service, broker and lock manager are not parameters of it.
        /// </summary>
        public delegate UpdateMatrixUnitOperation Factory(Guid lockScope, 
            UpdateMatrixUnitRequestDto[] requests, 
            UpdateMatrixUnitRequestDto[] undoRequests);
    }
}
