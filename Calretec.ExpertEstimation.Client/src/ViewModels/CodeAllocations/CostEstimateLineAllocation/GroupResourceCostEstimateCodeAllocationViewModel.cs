/*
 * Fetches the cost estimate of one group resource and decides, for the base's row building,
 * whether a code holds an allocation of a given line. Unlike the direct variant, a code's
 * allocations here are a keyed collection whose values are collections of line ids, so every value
 * is searched.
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
    /// The lines of a group resource's cost estimate for allocation to the codes of a code set.
    /// </summary>
    [ViewId(ViewIdReference.GroupResourceCostEstimateCodeAllocationViewModelViewId)]
    public class GroupResourceCostEstimateCodeAllocationViewModel : CostEstimateCodeAllocationViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;

        public GroupResourceCostEstimateCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ICodeProvider codeProvider,
            IResourceProvider resourceProvider, ICostEstimateQueryService costEstimateQueryService, Guid codeSetId, Guid groupResourceId)
            : base(clientEventBroker, securityProvider, codeProvider, resourceProvider, codeSetId)
        {
            _costEstimateQueryService = costEstimateQueryService;
            GroupResourceId = groupResourceId;
            DisplayName = "Group Resource Cost Estimate Code Allocation";
        }

        public Guid GroupResourceId { get; }

        /// <summary>
        /// Reads GroupResourceCostEstimate from the response; the base shows no rows when it is
        /// null.
        /// </summary>
        protected override CostEstimateDto GetCostEstimate() =>
            _costEstimateQueryService.GetGroupResourceCostEstimate(new GetGroupResourceCostEstimateRequest { GroupResourceId = GroupResourceId }).GroupResourceCostEstimate;

        /// <summary>
        /// Searches all values regardless of key, so a line id found under any key counts. For
        /// example, values {L1, L2} and {L3} make the code allocated for L3. A null collection
        /// gives false through the == true comparison.
        /// </summary>
        protected override bool IsAllocatedTo(CodeDataModel code, Guid costEstimateLineId) =>
            code.GroupResourceCostEstimateLineAllocations?.Values.Any(lineIds => lineIds.Contains(costEstimateLineId)) == true;
    }
}
