/*
 * Fetches the cost estimate of one template within a matrix, identified by both the matrix id and
 * the template id. Lines are matched to codes through each code's matrix template allocation list.
 * It also overrides CreateLine so that each row the base builds is a
 * MatrixTemplateCostEstimateLineForAllocationViewModel, which the base stores as its common row
 * type.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CodeLookup;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostEstimates.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.CostEstimateLineAllocation
{
    /// <summary>
    /// The lines of a matrix cost estimate template for allocation to the codes of a code set.
    /// </summary>
    [ViewId(ViewIdReference.MatrixTemplateCostEstimateCodeAllocationViewModelViewId)]
    public class MatrixTemplateCostEstimateCodeAllocationViewModel : CostEstimateCodeAllocationViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;

        public MatrixTemplateCostEstimateCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ICodeProvider codeProvider,
            IResourceProvider resourceProvider, ICostEstimateQueryService costEstimateQueryService, Guid codeSetId, Guid matrixId, Guid matrixCostEstimateTemplateId)
            : base(clientEventBroker, securityProvider, codeProvider, resourceProvider, codeSetId)
        {
            _costEstimateQueryService = costEstimateQueryService;
            MatrixId = matrixId;
            MatrixCostEstimateTemplateId = matrixCostEstimateTemplateId;
            DisplayName = "Matrix Template Cost Estimate Code Allocation";
        }

        public Guid MatrixId { get; }

        public Guid MatrixCostEstimateTemplateId { get; }

        /// <summary>
        /// Both ids go in the same request, and the estimate is read from the response's
        /// CostEstimate property. The base treats a null estimate as one with no lines.
        /// </summary>
        protected override CostEstimateDto GetCostEstimate() =>
            _costEstimateQueryService.GetMatrixTemplateCostEstimate(new GetMatrixTemplateCostEstimateRequest { MatrixId = MatrixId, MatrixCostEstimateTemplateId = MatrixCostEstimateTemplateId }).CostEstimate;

        /// <summary>
        /// A flat list of allocations, each naming one line id; a code whose list is null counts as
        /// unallocated.
        /// </summary>
        protected override bool IsAllocatedTo(CodeDataModel code, Guid costEstimateLineId) =>
            code.MatrixTemplateCostEstimateLineAllocations?.Any(allocation => allocation.CostEstimateLineId == costEstimateLineId) == true;

        /// <summary>
        /// Like the base's CreateLine, this passes null for the line result and leaves the resource
        /// and matrix template codes at their null defaults; only the row's concrete type differs.
        /// </summary>
        protected override CostEstimateLineForAllocationViewModel CreateLine(CostEstimateLineDataModel line, CodeLookupItemViewModel code, ResourceModel resource) =>
            new MatrixTemplateCostEstimateLineForAllocationViewModel(CodeProvider, line, null, code, ResourceProvider, resource, CodeSetId);
    }
}
