/*
 * Supplies per-code allocations for lines of an overhead cost estimate, with cost estimates
 * fetched through the overhead cost estimate query service. For a given cost schedule and line, a
 * code matches either because the line's resource is among the code's resources, labelled "[R]",
 * or because the code lists the line id under that cost schedule. Each matching code contributes
 * one entry with a fixed value of 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Report.CodeAllocations;

public sealed class OverheadCostEstimateCodeAllocationsReportFactoryService :
    CostEstimateCodeAllocationsReportFactoryServiceBase,
    IOverheadCostEstimateCodeAllocationsReportFactoryService
{
    private readonly IOverheadCostEstimatesQueryDomainService _costEstimateQueryService;

    public OverheadCostEstimateCodeAllocationsReportFactoryService(
        IOverheadCostEstimatesQueryDomainService costEstimateQueryService,
        IResourceScheduleRepository resourceRepository)
        : base(resourceRepository)
    {
        _costEstimateQueryService = costEstimateQueryService;
    }
        
    /// <summary>
    /// The resource test runs first, and a resource match returns straight away. So a code that
    /// matches both ways is reported once, with the "[R]" label, and never a second time through
    /// its line list.
    /// </summary>
    protected override List<CostEstimateAllocationsDto> SummariseAllocations(Guid costScheduleId, ICostEstimateLine costEstimateLine,
        IEnumerable<ICode> codes)
    {
        var codesById = codes.ToDictionaryWithCapacity(c => c.Id);
            
        return codesById.Values
            .Aggregate(new List<CostEstimateAllocationsDto>(),
                (allocations, code) =>
                {
                    // Every match reports the full 100 rather than a split, so a line matched by
                    // three codes yields three entries of 100 each.
                    const int taxAllocation = 100;

                    if (costEstimateLine.ResourceId.HasValue && code.ResourceIds.Contains(costEstimateLine.ResourceId.Value))
                    {
                        var codeName = code.GetCodeNameWithPath(codesById, '\\');
                        allocations.Add(new CostEstimateAllocationsDto($"[R] {codeName}", taxAllocation, 0));

                        return allocations;
                    }

                    // A code with no line list for this cost schedule contributes nothing, even if
                    // it lists lines under other schedules.
                    if (!code.OverheadCostScheduleCostEstimateLines.TryGetValue(costScheduleId, out var costEstimateLineIds))
                    {
                        return allocations;
                    }

                    if (costEstimateLineIds.Contains(costEstimateLine.Id))
                    {
                        var codeName = code.GetCodeNameWithPath(codesById, '\\');
                        allocations.Add(new CostEstimateAllocationsDto(codeName, taxAllocation, 0));
                    }

                    return allocations;
                });
    }


    /// <summary>
    /// A null from the query service means the estimate was not found and is reported as false.
    /// </summary>
    protected override bool TryGetCostEstimate(Guid projectId, Guid costEstimateId,
        out ICostEstimate costEstimate)
    {
        costEstimate = _costEstimateQueryService.GetCostEstimate(projectId, costEstimateId);
        return costEstimate is not null;
    }
}
