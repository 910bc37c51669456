/*
 * Reinserts resources from stored reinsert models as a reversible operation. All models go to the
 * resource command service in one ReInsert request. The result wraps a remove operation for the
 * ids of those models, sharing this operation's lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class ReInsertResourcesOperation : ReversibleOperationBase
    {
        public delegate ReInsertResourcesOperation Factory(
            Guid lockScope,
            ResourceReInsertModel[] resources);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly RemoveResourcesOperation.Factory _removeOperationFactory;
        private readonly ResourceReInsertModel[] _resources;

        public ReInsertResourcesOperation(
            IResourceCommandService resourceCommandService,
            RemoveResourcesOperation.Factory removeOperationFactory,
            Guid lockScope,
            ResourceReInsertModel[] resources) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _removeOperationFactory = removeOperationFactory;
            _resources = resources;
        }

        /// <summary>
        /// The request carries no lock scope, unlike ReInsertUnusedResourcesOperation. The remove
        /// step is built only after ReInsert returns.
        /// </summary>
        public override ReversibleOperationResult OnExecute()
        {
            _resourceCommandService.ReInsert(new ReInsertRequest
            {
                ReinsertModels = _resources.ToList()
            });
            // Ids are taken from the models in order, one per model.
            return new ReversibleOperationResult(_removeOperationFactory(LockScope, _resources.Select(r => r.Id).ToArray()));
        }
    }
}
