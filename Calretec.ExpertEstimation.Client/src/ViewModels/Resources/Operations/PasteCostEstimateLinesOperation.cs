/*
 * Pastes cost estimate lines into group resources while they are locked, and returns a revert
 * operation for the paste. The parent ids of the target group resources are computed at
 * construction and reported through IdsToLock. ExecuteWithLocks sends the paste request first. If
 * the response carries code sets, it forwards that paste context to the code set service. It then
 * builds the revert from the added lines, the restore data per resource and the original request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    [ExecutesInBackground("Pasting...", AllowInteraction = false)]
    public class PasteCostEstimateLinesOperation : ReversibleResourceOperation
    {
        private readonly IResourceCommandService _resourceCommandService;
        private readonly ICodeSetCommandService _codeSetCommandService;
        private readonly RevertCostEstimateLinesPasteOperation.Factory _removeOperationFactory;
        private readonly GroupResourceCostEstimatePasteRequest _request;
        private readonly Guid[] _parentIds;

        public PasteCostEstimateLinesOperation(IResourceProvider resourceProvider, ILockManager lockManager,
            IResourceCommandService resourceCommandService, ICodeSetCommandService codeSetCommandService, 
            RevertCostEstimateLinesPasteOperation.Factory removeOperationFactory, Guid lockScope,
            GroupResourceCostEstimatePasteRequest request) : base(resourceProvider, lockManager, lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _codeSetCommandService = codeSetCommandService;
            _removeOperationFactory = removeOperationFactory;
            _request = request;
            // There is one id for each group resource entry, and duplicates are kept. For example,
            // two entries that share a parent report that parent id twice.
            _parentIds = _request.GroupResources.Select(gr => gr.ParentId).ToArray();
        }

        protected override IReadOnlyCollection<Guid> IdsToLock => _parentIds;

        protected override IReversibleOperation ExecuteWithLocks()
        { 
            var response = _resourceCommandService.PasteCostEstimateLines(_request);
            // A null response, a null paste context, a null code set collection or an empty
            // collection all make this comparison false. The code set service is called only when
            // there are code sets to paste.
            if (response?.CodeSetsPasteContext?.CodeSets?.Any() == true)
            {
                _codeSetCommandService.PasteCodeSets(
                    new PasteCodeSetsRequest { PasteContext = response.CodeSetsPasteContext});
            }
            // The revert gets the added lines and restore estimates from the response.
            // response.CodeSetsPasteContext is not passed to it.
            return _removeOperationFactory(LockScope, response.AddedLinesPerResource, response.RestoreEstimatePerResource, _request);
        }

        public delegate PasteCostEstimateLinesOperation Factory(Guid lockScope, GroupResourceCostEstimatePasteRequest request);
    }
}
