/*
 * Deletes resources with the same Delete call as RemoveResourcesOperation, but without taking
 * locks. Its undo is a ReInsertUnusedResourcesOperation built from the re-insert models in the
 * response.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Removes resources that are not used in the project. Its undo step is a
    /// ReInsertUnusedResourcesOperation over the models the server returns.
    /// </summary>
    public class RemoveUnusedResourcesOperation : ReversibleOperationBase
    {
        public delegate RemoveUnusedResourcesOperation Factory(Guid lockScope, Guid[] resourceIds);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly ReInsertUnusedResourcesOperation.Factory _reInsertUnusedResourcesOperationFactory;
        private readonly Guid[] _resourceIds;

        public RemoveUnusedResourcesOperation(IResourceCommandService resourceCommandService,
            ReInsertUnusedResourcesOperation.Factory reInsertUnusedResourcesOperationFactory,
            Guid lockScope,
            Guid[] resourceIds) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _reInsertUnusedResourcesOperationFactory = reInsertUnusedResourcesOperationFactory;
            // A null array becomes empty and repeated ids are kept once, so the request never
            // lists an id twice.
            _resourceIds = (resourceIds ?? Array.Empty<Guid>()).Distinct().ToArray();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.Delete(new DeleteRequest
            {
                IdsToRemove = _resourceIds.ToList()
            });

            // Only the server's re-insert models reach the undo; the deleted ids are not passed
            // on.
            return new ReversibleOperationResult(_reInsertUnusedResourcesOperationFactory(LockScope, response.ReInsertModels.ToArray()));
        }
    }
}
