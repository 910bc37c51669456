/*
 * Removes units-per-unit entries by sending every stored removal request in one
 * RemoveResourceUnitPerUnit call. The undo is an InsertResourceUnitsPerUnitOperation fed with the
 * Requests list from the response. What gets inserted again is therefore whatever the service
 * returned, not the removal requests themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Removes units-per-unit entries in one service call. Undo inserts them again from what the
    /// service sends back.
    /// </summary>
    public class RemoveResourceUnitsPerUnitOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Kept as the sequence passed in and enumerated only when OnExecute calls ToList, so a
        /// lazy sequence is read at that moment.
        /// </summary>
        private readonly IEnumerable<RemoveResourceUnitPerUnitRequestDto> _removeRequests;
        private readonly IResourceCommandService _resourceCommandService;
        private readonly InsertResourceUnitsPerUnitOperation.Factory _insertResourceUnitsPerUnitOperationFactory;

        public RemoveResourceUnitsPerUnitOperation(Guid lockScope,
            IEnumerable<RemoveResourceUnitPerUnitRequestDto> removeRequests,
            IResourceCommandService resourceCommandService,
            InsertResourceUnitsPerUnitOperation.Factory insertResourceUnitsPerUnitOperationFactory) : base(lockScope)
        {
            _removeRequests = removeRequests;
            _resourceCommandService = resourceCommandService;
            _insertResourceUnitsPerUnitOperationFactory = insertResourceUnitsPerUnitOperationFactory;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.RemoveResourceUnitPerUnit(
                new RemoveResourceUnitPerUnitRequest { Requests = _removeRequests.ToList() });

            // response.Requests goes to the insert factory as it is, together with this
            // operation's lock scope.
            return new ReversibleOperationResult(_insertResourceUnitsPerUnitOperationFactory(LockScope, response.Requests));
        }

        /// <summary>
        /// Callers give the lock scope and the removal requests; the service and the insert factory
        /// come from the constructor.
        /// </summary>
        public delegate RemoveResourceUnitsPerUnitOperation Factory(Guid lockScope,
            IEnumerable<RemoveResourceUnitPerUnitRequestDto> removeRequests);
    }
}
