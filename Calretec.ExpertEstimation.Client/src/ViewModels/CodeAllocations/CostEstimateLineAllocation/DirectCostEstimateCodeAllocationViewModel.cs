/*
 * Fetches the cost estimate of one direct cost schedule item from the cost estimate query service
 * and tells the base which code in the set holds each line's allocation. The base's GetItems calls
 * GetCostEstimate once per load and IsAllocatedTo for each code and line, taking the first
 * matching code in the set's order.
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
    /// The lines of a direct cost schedule item's cost estimate for allocation to the codes of a code set.
    /// </summary>
    [ViewId(ViewIdReference.DirectCostEstimateCodeAllocationViewModelViewId)]
    public class DirectCostEstimateCodeAllocationViewModel : CostEstimateCodeAllocationViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;

        public DirectCostEstimateCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ICodeProvider codeProvider,
            IResourceProvider resourceProvider, ICostEstimateQueryService costEstimateQueryService, Guid codeSetId, Guid scheduleItemId)
            : base(clientEventBroker, securityProvider, codeProvider, resourceProvider, codeSetId)
        {
            _costEstimateQueryService = costEstimateQueryService;
            ScheduleItemId = scheduleItemId;
            DisplayName = "Direct Cost Estimate Code Allocation";
        }

        public Guid ScheduleItemId { get; }

        /// <summary>
        /// Reads ScheduleItemCostEstimate from the response; the base turns a null estimate into an
        /// empty row list.
        /// </summary>
        protected override CostEstimateDto GetCostEstimate() =>
            _costEstimateQueryService.GetDirectCostScheduleItemCostEstimate(new GetDirectCostScheduleItemCostEstimateRequest { ScheduleItemId = ScheduleItemId }).ScheduleItemCostEstimate;

        /// <summary>
        /// The allocation list is flat, with one entry per allocated line id. The null-conditional
        /// followed by == true makes a code with no list count as not allocated instead of
        /// throwing.
        /// </summary>
        protected override bool IsAllocatedTo(CodeDataModel code, Guid costEstimateLineId) =>
            code.DirectScheduleCostEstimateLineAllocations?.Any(allocation => allocation.CostEstimateLineId == costEstimateLineId) == true;
    }
}
