/*
 * Inserts several units-per-unit entries in a single service call and returns one remove operation
 * that covers all of them as its undo. The requests are stored as given and are only enumerated
 * when the operation runs. The undo is built from the request list the service sends back, not
 * from the inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class InsertResourceUnitsPerUnitOperation : ReversibleOperationBase
    {
        /// <summary>
        /// This is kept as an IEnumerable, so a lazy sequence passed to the factory is evaluated
        /// when OnExecute runs, not at construction.
        /// </summary>
        private readonly IEnumerable<InsertResourceUnitPerUnitRequestDto> _insertRequests;
        private readonly IResourceCommandService _resourceCommandService;
        private readonly RemoveResourceUnitsPerUnitOperation.Factory _removeResourceUnitsPerUnitOperationFactory;

        public InsertResourceUnitsPerUnitOperation(Guid lockScope,
            IEnumerable<InsertResourceUnitPerUnitRequestDto> insertRequests,
            IResourceCommandService resourceCommandService,
            RemoveResourceUnitsPerUnitOperation.Factory removeResourceUnitsPerUnitOperationFactory) : base(lockScope)
        {
            _insertRequests = insertRequests;
            _resourceCommandService = resourceCommandService;
            _removeResourceUnitsPerUnitOperationFactory = removeResourceUnitsPerUnitOperationFactory;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.InsertResourceUnitPerUnit(
                new InsertResourceUnitPerUnitRequest { Requests = _insertRequests.ToList() });
            
            // Unlike the single add operation, no array is built here. The response's request
            // collection is handed to the remove factory unchanged.
            return new ReversibleOperationResult(_removeResourceUnitsPerUnitOperationFactory(
                LockScope,
                response.Requests));
        }

        public delegate InsertResourceUnitsPerUnitOperation Factory(Guid lockScope,
            IEnumerable<InsertResourceUnitPerUnitRequestDto> insertRequests);
    }
}
