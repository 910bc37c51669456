/*
 * Holds the cost and income percentages for one named allocation in the cost schedule code
 * allocation report, built from an allocations-by-type DTO by implicit conversion.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations
{
    using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
    using Calretec.ExpertEstimation.Enums;

    public sealed class CostScheduleCodeAllocationsReportAllocationModel
    {
        public CostScheduleCodeAllocationsReportAllocationModel(string name, decimal cost, decimal income)
        {
            this.Name = name;
            this.Cost = cost;
            this.Income = income;
        }

        public string Name { get; }

        public decimal Cost { get; }

        public decimal Income { get; }

        public static implicit operator CostScheduleCodeAllocationsReportAllocationModel(CostScheduleAllocationsByTypeDto dto)
        {
            decimal cost = 0;
            decimal allocations = 0;
            // A Cost entry seeds both figures; a later Endogenous entry replaces cost and an
            // Allocated entry replaces income, so the order of these checks sets precedence.
            if (dto.Allocations.TryGetValue(CodeAllocationType.Cost, out var costAlloc))
            {
                cost = costAlloc;
                allocations = costAlloc;
            }

            if (dto.Allocations.TryGetValue(CodeAllocationType.Endogenous, out var endogenousAlloc))
            {
                cost = endogenousAlloc;
            }

            if (dto.Allocations.TryGetValue(CodeAllocationType.Allocated, out var allocatedAlloc))
            {
                allocations = allocatedAlloc;
            }

            // Both figures are scaled by 100: for example, a lone Cost entry of 0.25 gives Cost 25
            // and Income 25. Any type that is absent leaves its figure at 0.
            return new CostScheduleCodeAllocationsReportAllocationModel(dto.Name, cost * 100, allocations * 100);
        }
    }
}
