/*
 * Builds the code allocation rows for one direct cost estimate line, as overrides called by the
 * report factory base class. For each code, a code linked to the line's resource gives a row
 * prefixed "[R]" with full cost and income; otherwise the code's allocation entry for this line
 * decides whether cost, income or both get 100. Codes with neither add no row. Cost estimates are
 * looked up through the direct cost estimates query service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations
{
    public sealed class DirectCostEstimateCodeAllocationsReportFactoryService :
        CostEstimateCodeAllocationsReportFactoryServiceBase,
        IDirectCostEstimateCodeAllocationsReportFactoryService
    {
        private readonly IDirectCostEstimatesQueryDomainService _costEstimateQueryService;

        public DirectCostEstimateCodeAllocationsReportFactoryService(
            ICodeSetRepository codeSetRepository,
            IDirectCostEstimatesQueryDomainService costEstimateQueryService,
            IResourceScheduleRepository resourceRepository)
            : base(resourceRepository)
        {
            _costEstimateQueryService = costEstimateQueryService;
        }

        protected override List<CostEstimateAllocationsDto> SummariseAllocations(Guid costScheduleId,
            ICostEstimateLine costEstimateLine, IEnumerable<ICode> codes)
        {
            // Keyed by id so that GetCodeNameWithPath can look up other codes when it builds each
            // code's path name.
            var codesById = codes.ToDictionaryWithCapacity(c => c.Id);

            return codesById.Values.Aggregate(new List<CostEstimateAllocationsDto>(),
                (allocations, code) =>
                {
                    // this element belongs to the resource
                    if (costEstimateLine.ResourceId.HasValue &&
                        code.ResourceIds.Contains(costEstimateLine.ResourceId.Value))
                    {
                        // A resource match always reports both cost and income at 100 and ignores
                        // any allocation the code holds for this line.
                        GetCostAndIncome(CodeAllocationType.CostAndIncome, out var resourceCost, out var resourceIncome);

                        var nameWithPath = code.GetCodeNameWithPath(codesById);
                        allocations.Add(new CostEstimateAllocationsDto($"[R] {nameWithPath}", resourceCost, resourceIncome));
                        return allocations;
                    }

                    // SingleOrDefault gives null when the code has no allocation for this line,
                    // and throws if it has more than one.
                    var allocation = code.DirectCostScheduleCostEstimateLines.SingleOrDefault(lineAllocation =>
                        lineAllocation.EstimateLineId == costEstimateLine.Id);
                    if (allocation == null)
                    {
                        return allocations;
                    }

                    // For example, an Income allocation gives cost null and income 100.
                    GetCostAndIncome(allocation.AllocationType, out var cost, out var income);

                    var nameWithPath2 = code.GetCodeNameWithPath(codesById);
                    allocations.Add(new CostEstimateAllocationsDto(nameWithPath2, cost, income));
                    return allocations;
                });
        }

        protected override bool TryGetCostEstimate(Guid projectId, Guid costEstimateId,
            out ICostEstimate costEstimate)
        {
            costEstimate = _costEstimateQueryService.GetCostEstimate(projectId, costEstimateId);
            // False when the query service finds no estimate for this project and estimate id.
            return costEstimate != null;
        }

        /// <summary>
        /// Gives shares as percentages, 100 for a full share; the side that is not allocated stays
        /// null rather than 0, and any other allocation type throws NotSupportedException.
        /// </summary>
        private static void GetCostAndIncome(CodeAllocationType allocationType, out decimal? cost, out decimal? income)
        {
            const int percentage = 100; // amount for full percentage
            cost = null;
            income = null;
            switch (allocationType)
            {
                case CodeAllocationType.Cost:
                    cost = percentage;
                    break;
                case CodeAllocationType.Income:
                    income = percentage;
                    break;
                case CodeAllocationType.CostAndIncome:
                    cost = percentage;
                    income = percentage;
                    break;
                default:
                    throw new NotSupportedException($"CodeAllocationType of {allocationType} is not supported.");
            }
        }
    }
}
