/*
 * Holds the state for allocating one cost schedule item. It contains the schedule type,
 * calculation model and spread result, per-code usage values, code allocations with a stack of
 * allocation arrays, resource sell rates and the effective parent item context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using Models.Accumulators;
    using Models.Allocation;
    using Models.CalculationModels;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Derives from IDisposable, so whoever obtains an instance is expected to dispose it.
    /// </summary>
    public interface ICodeSetScheduleItemCalculatorContext : IDisposable
    {
        CostScheduleType CostScheduleType { get; }
        ICostScheduleItemCalculationModel ScheduleItemCalculationModel { get; }
        IDirectCostScheduleItemCalculationModelCalculationModel DirectScheduleItem { get; }
        Dictionary<Guid, ICostScheduleItemCodeAllocationValue> CostScheduleItemUsagesByCodeId { get; }
        /// <summary>
        /// The stack holds whole ICodeAllocation arrays, so nested processing can push a set and
        /// pop it to restore the previous one in last-in, first-out order.
        /// </summary>
        Stack<ICodeAllocation[]> AllocationStack { get; }
        ICostScheduleItemSpreadResultCalculationModel SpreadResult { get; }
        ICodeAllocation[] CodeAllocations { get; }
        bool HasAllocations { get; }
        IDictionary<Guid, decimal> ResourceSellRatesById { get; }
        ICodeSetResourceUsageCalculatorEffectiveParentItemContext EffectiveParentItemContext { get; }

    }
}
