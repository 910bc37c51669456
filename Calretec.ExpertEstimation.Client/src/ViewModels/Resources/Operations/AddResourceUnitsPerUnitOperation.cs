/*
 * Adds a units-per-unit entry to a resource through the resource command service and returns a
 * remove operation as its undo. The undo is built from the request that comes back in the service
 * response, not from the _addRequest that was sent.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class AddResourceUnitsPerUnitOperation : ReversibleOperationBase
    {
        private readonly AddResourceUnitsPerUnitRequestDto _addRequest;
        private readonly IResourceCommandService _resourceCommandService;
        private readonly RemoveResourceUnitsPerUnitOperation.Factory _resourceUnitsPerUnitOperationFactory;

        public AddResourceUnitsPerUnitOperation(Guid lockScope,
            AddResourceUnitsPerUnitRequestDto addRequest,
            IResourceCommandService resourceCommandService,
            RemoveResourceUnitsPerUnitOperation.Factory resourceUnitsPerUnitOperationFactory) : base(lockScope)
        {
            _addRequest = addRequest;
            _resourceCommandService = resourceCommandService;
            _resourceUnitsPerUnitOperationFactory = resourceUnitsPerUnitOperationFactory;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // The stored DTO is wrapped as the Request of the service envelope. No lock scope goes
            // to the service here: LockScope is only passed on to the undo.
            var response = _resourceCommandService.AddResourceUnitPerUnit(
                new AddResourceUnitPerUnitRequest { Request = _addRequest });

            // The returned request is wrapped in a one-element array, because the remove factory
            // takes a collection.
            return new ReversibleOperationResult(
                _resourceUnitsPerUnitOperationFactory(LockScope, new[] { response.Request }));
        }

        public delegate AddResourceUnitsPerUnitOperation Factory(Guid lockScope, AddResourceUnitsPerUnitRequestDto addRequest);
    }
}
