/*
 * Binds the shared managed defines screen to the cost estimate of one matrix item's template,
 * reusing the direct schedule item screen's view. Loading and saving send both the matrix id and
 * the template id through template-specific query and command calls. Only the template id is used
 * as the edit lock record. The constructor sets no parent lock scope, so StartEdit locks in the
 * screen's own scope unless one is set later.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines
{
    /// <summary>
    /// The managed defines of the cost estimate of a matrix item's cost estimate template.
    /// </summary>
    [ViewId(ViewIdReference.MatrixItemManagedDefinesViewModelViewId)]
    [UseView(typeof(DirectScheduleItemManagedDefinesViewModel))]
    public class MatrixItemManagedDefinesViewModel : ManagedDefinesViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;
        private readonly ICostEstimateCommandService _costEstimateCommandService;
        private readonly Guid _matrixId;
        /// <summary>
        /// This id alone is locked; the matrix id only travels with the requests.
        /// </summary>
        private readonly Guid _matrixCostEstimateTemplateId;

        public MatrixItemManagedDefinesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ILockManager lockManager, ManagedDefineViewModel.Factory managedDefineFactory,
            ICostEstimateQueryService costEstimateQueryService, ICostEstimateCommandService costEstimateCommandService,
            Guid matrixId, Guid matrixCostEstimateTemplateId)
            : base(clientEventBroker, securityProvider, lockManager, managedDefineFactory)
        {
            _costEstimateQueryService = costEstimateQueryService;
            _costEstimateCommandService = costEstimateCommandService;
            _matrixId = matrixId;
            _matrixCostEstimateTemplateId = matrixCostEstimateTemplateId;
            // The same title every managed defines screen uses.
            DisplayName = "Managed Defines";
        }

        /// <summary>
        /// StartEdit locks the template, not the matrix. If another scope holds a lock on this
        /// template, the edit is refused.
        /// </summary>
        protected override Guid EditLockRecordId => _matrixCostEstimateTemplateId;

        protected override ManagedDefineListDto LoadManagedDefines()
        {
            // Both ids together pick the template. If it has no estimate, the null-conditional
            // returns null and the base Reload falls back to a new list.
            return _costEstimateQueryService.GetMatrixTemplateCostEstimate(new GetMatrixTemplateCostEstimateRequest
            {
                MatrixId = _matrixId,
                MatrixCostEstimateTemplateId = _matrixCostEstimateTemplateId
            }).CostEstimate?.ManagedDefines;
        }

        protected override ISaveResponse SaveManagedDefines(ManagedDefineListDto managedDefines)
        {
            // This uses a template-specific save with no area flag. The list carries the version
            // hash read at the last reload.
            return _costEstimateCommandService.SaveManagedDefinesForMatrixCostEstimateTemplate(new SaveManagedDefinesForMatrixCostEstimateTemplateRequest
            {
                MatrixId = _matrixId,
                MatrixCostEstimateTemplateId = _matrixCostEstimateTemplateId,
                ManagedDefineList = managedDefines
            });
        }
    }
}
