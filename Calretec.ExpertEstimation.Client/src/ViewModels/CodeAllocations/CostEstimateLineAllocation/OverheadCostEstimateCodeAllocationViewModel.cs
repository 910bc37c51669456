/*
 * Fetches the cost estimate of one overhead cost schedule item and matches its lines to codes
 * through each code's overhead allocation collection, whose values hold line ids. It overrides
 * CreateLine so the base builds OverheadCostEstimateLineForAllocationViewModel rows. The rest of
 * the loading stays in CostEstimateCodeAllocationViewModelBase.GetItems.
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
    /// The lines of an overhead cost schedule item's cost estimate for allocation to the codes of a code set.
    /// </summary>
    [ViewId(ViewIdReference.OverheadCostEstimateCodeAllocationViewModelViewId)]
    public class OverheadCostEstimateCodeAllocationViewModel : CostEstimateCodeAllocationViewModelBase
    {
        private readonly ICostEstimateQueryService _costEstimateQueryService;

        public OverheadCostEstimateCodeAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, ICodeProvider codeProvider,
            IResourceProvider resourceProvider, ICostEstimateQueryService costEstimateQueryService, Guid codeSetId, Guid scheduleItemId)
            : base(clientEventBroker, securityProvider, codeProvider, resourceProvider, codeSetId)
        {
            _costEstimateQueryService = costEstimateQueryService;
            ScheduleItemId = scheduleItemId;
            DisplayName = "Overhead Cost Estimate Code Allocation";
        }

        public Guid ScheduleItemId { get; }

        /// <summary>
        /// Uses the same request shape as the direct variant but calls the overhead service.
        /// ScheduleItemCostEstimate may be null, in which case the base shows no rows.
        /// </summary>
        protected override CostEstimateDto GetCostEstimate() =>
            _costEstimateQueryService.GetOverheadCostScheduleItemCostEstimate(new GetOverheadCostScheduleItemCostEstimateRequest { ScheduleItemId = ScheduleItemId }).ScheduleItemCostEstimate;

        /// <summary>
        /// Any value containing the line id marks the code as allocated, whatever its key; with a
        /// null collection the comparison to true gives false. The base takes the first matching
        /// code in the set's order, so a line found under two codes shows only the first.
        /// </summary>
        protected override bool IsAllocatedTo(CodeDataModel code, Guid costEstimateLineId) =>
            code.OverheadScheduleCostEstimateLineAllocations?.Values.Any(lineIds => lineIds.Contains(costEstimateLineId)) == true;

        /// <summary>
        /// Result is passed as null, so rows from this screen carry no calculated result, and the
        /// resource and matrix template codes stay null.
        /// </summary>
        protected override CostEstimateLineForAllocationViewModel CreateLine(CostEstimateLineDataModel line, CodeLookupItemViewModel code, ResourceModel resource) =>
            new OverheadCostEstimateLineForAllocationViewModel(CodeProvider, line, null, code, ResourceProvider, resource, CodeSetId);
    }
}
