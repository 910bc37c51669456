/*
 * Carries one cost schedule item through the export, together with its calculation result, the
 * spread results for it and its parent, and its cost estimate with that estimate's result.
 * IsDirectCostSchedule corresponds to the flag that JobpacExportContext's helpers take to choose
 * direct or overhead lookups. Cost estimate contexts reach this object through
 * ParentScheduleItemContext.
 */
namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    using Calculators.CodeAllocationCalculator.Models.Allocation;
    using Entities.CostSchedule;
    using Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Interfaces;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;

    public class JobpacExportCostScheduleItemContext
    {
        public ICostScheduleItem CostScheduleItem { get; }
        public ICostScheduleItemCalculationResult CalculationResult { get; }
        public IDirectCostScheduleItemSpreadResult SpreadResult { get; }
        public IDirectCostScheduleItemSpreadResult ParentSpreadResult { get; }
        public IUpdatableCostEstimate CostEstimate { get; }
        public ICostEstimateCalculationResult CostEstimateResult { get; }

        /// <summary>
        /// Starts empty; because it is a stack, Peek or Pop return the most recently pushed
        /// allocation array, so inner levels can work on top of outer ones.
        /// </summary>
        public Stack<ICodeAllocation[]> AllocationStack { get; }

        public int CostScheduleItemCostEstimateLineNumber { get; set; }

        public bool IsDirectCostSchedule { get; }

        public JobpacExportCostScheduleItemContext(ICostScheduleItem costScheduleItem,
            ICostScheduleItemCalculationResult calculationResult,
            IDirectCostScheduleItemSpreadResult spreadResult,
             IDirectCostScheduleItemSpreadResult parentSpreadResult,
            IUpdatableCostEstimate costEstimate,
            ICostEstimateCalculationResult costEstimateResult,
            bool isDirectCostSchedule)
        {
            CostScheduleItem = costScheduleItem;
            CalculationResult = calculationResult;
            SpreadResult = spreadResult;
            ParentSpreadResult = parentSpreadResult;
            CostEstimate = costEstimate;
            CostEstimateResult = costEstimateResult;
            IsDirectCostSchedule = isDirectCostSchedule;

            AllocationStack = new Stack<ICodeAllocation[]>();
            // Line numbering for this item's estimate lines starts at 0 and is settable, so
            // callers can advance it.
            CostScheduleItemCostEstimateLineNumber = 0;
        }
    }
}
