/*
 * Undoes a paste by deleting the resources that the paste response lists as inserted. Their ids
 * are gathered once, in the constructor. OnExecute sends them to Delete and turns the returned
 * re-insert models into a ReInsertResourcesOperation, so a redo re-inserts those same records
 * instead of pasting again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Undo of PasteResourcesOperation: removes the resources the paste inserted. The server
    /// returns what it needs to insert them again, which the redo uses.
    /// </summary>
    public class RemovePastedResourcesOperation : ReversibleOperationBase
    {
        public delegate RemovePastedResourcesOperation Factory(Guid lockScope, ResourcePasteResponse pasteResponse, IEnumerable<ResourcePasteRequestDto> pastedResources);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly ReInsertResourcesOperation.Factory _reInsertOperationFactory;
        private readonly Guid[] _insertedResourceIds;

        public RemovePastedResourcesOperation(IResourceCommandService resourceCommandService,
            ReInsertResourcesOperation.Factory reInsertOperationFactory,
            Guid lockScope,
            ResourcePasteResponse pasteResponse,
            IEnumerable<ResourcePasteRequestDto> pastedResources) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _reInsertOperationFactory = reInsertOperationFactory;
            // InsertedResources is read through its Values, and a null map yields no ids. Distinct
            // keeps each id once, so two entries that both hold resource X put X in the delete
            // request only once.
            _insertedResourceIds = (pasteResponse.InsertedResources?.Values ?? Enumerable.Empty<ResourceDto>())
                .Select(r => r.Id)
                .Distinct()
                .ToArray();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.Delete(new DeleteRequest
            {
                IdsToRemove = _insertedResourceIds.ToList()
            });

            // The undo carries only the models from this delete's response, not the original paste
            // request.
            return new ReversibleOperationResult(_reInsertOperationFactory(LockScope, response.ReInsertModels.ToArray()));
        }
    }
}
