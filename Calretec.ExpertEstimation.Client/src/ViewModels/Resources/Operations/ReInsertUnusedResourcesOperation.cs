/*
 * Reinserts unused resources from stored reinsert models as a reversible operation. OnExecute
 * sends the models and this operation's lock scope in one ReInsert request. It then returns a
 * remove-unused-resources operation for the model ids, using the same lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class ReInsertUnusedResourcesOperation : ReversibleOperationBase
    {
        public delegate ReInsertUnusedResourcesOperation Factory(
            Guid lockScope,
            ResourceReInsertModel[] resourceReInsertModels);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly RemoveUnusedResourcesOperation.Factory _removeUnusedResourcesOperationFactory;
        /// <summary>
        /// Public for reading, assigned only in the constructor within this class. It holds the
        /// array passed in, enumerated once for the request and once for the ids.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ResourceReInsertModel> ResourceModels { get; private set; }

        public ReInsertUnusedResourcesOperation(
            IResourceCommandService resourceCommandService,
            RemoveUnusedResourcesOperation.Factory removeUnusedResourcesOperationFactory,
            Guid lockScope,
            ResourceReInsertModel[] resourceReInsertModels) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _removeUnusedResourcesOperationFactory = removeUnusedResourcesOperationFactory;
            ResourceModels = resourceReInsertModels;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Unlike ReInsertResourcesOperation, the lock scope is sent with the request as well
            // as handed to the reverse operation.
            _resourceCommandService.ReInsert(new ReInsertRequest
            {
                ReinsertModels = ResourceModels.ToList(),
                LockScope = LockScope,
            });
            // One id per model, in model order, passed to the remove-unused factory with the same
            // lock scope.
            return new ReversibleOperationResult(_removeUnusedResourcesOperationFactory(LockScope, ResourceModels.Select(i => i.Id).ToArray()));
        }
    }
}
