/*
 * Declares lookups returning ICodeAllocation arrays for a cost schedule item, a schedule item's
 * cost estimate line under a CostScheduleType, a group resource's line, a resource, a matrix
 * template and a matrix template's line. Only the first takes context objects; the others take
 * Guids, plus a CostScheduleType in one case.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Enums;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    public interface ICodeAllocationsContext
    {
        ICodeAllocation[] GetCostScheduleItemAllocations(ICodeSetScheduleItemCalculatorContext itemContext, ICodeSetResourceUsageCalculatorContext usageContext);
        ICodeAllocation[] GetCostScheduleCostEstimateLineAllocations(Guid costScheduleItemId, Guid costEstimateLineId, CostScheduleType costScheduleType);
        ICodeAllocation[] GetGroupResourceCostEstimateLineAllocations(Guid groupResourceId, Guid costEstimateLineId);
        ICodeAllocation[] GetResourceAllocations(Guid resourceId);
        ICodeAllocation[] GetMatrixTemplateAllocations(Guid matrixId, Guid matrixTemplateId);
        ICodeAllocation[] GetMatrixTemplateCostEstimateLineAllocations(Guid matrixId, Guid matrixTemplateId, Guid costEstimateLineId);
    }
}
