/*
 * Declares the write side of a code-allocation store as eight setters, each taking a lookup of
 * ICodeAllocation values keyed by Guid.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;

    public interface ICodeAllocationsContextForBuilder
    {
        /// <summary>
        /// The setters take different shapes. Resource allocations are a flat Guid map. Cost
        /// estimate line and matrix template allocations are nested two Guid levels deep. Schedule
        /// item allocations map each Guid to a list. Matrix template cost estimate line allocations
        /// go three Guid levels deep. A caller must therefore build the exact shape each setter
        /// expects.
        /// </summary>
        void SetResourceAllocations(Dictionary<Guid, ICodeAllocation> resourceAllocations);
        void SetGroupResourceCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> groupResourceCostEstimateLineAllocations);
        void SetOverheadCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> overheadCostEstimateLineAllocations);
        void SetDirectCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> directCostEstimateLineAllocations);
        void SetOverheadCostScheduleItemAllocations(Dictionary<Guid, List<ICodeAllocation>> overheadCostScheduleItemAllocations);
        void SetDirectCostScheduleItemAllocations(Dictionary<Guid, List<ICodeAllocation>> directCostScheduleItemAllocations);
        void SetMatrixTemplateAllocations(Dictionary<Guid, Dictionary<Guid, ICodeAllocation>> matrixTemplateAllocations);
        void SetMatrixTemplateCostEstimateLineAllocations(Dictionary<Guid, Dictionary<Guid, Dictionary<Guid, ICodeAllocation>>> matrixTemplateCostEstimateLineAllocations);
    }
}
