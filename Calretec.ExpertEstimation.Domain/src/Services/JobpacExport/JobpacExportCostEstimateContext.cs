/*
 * Holds the nesting state used while a cost estimate and its lines are exported. Each
 * JobpacExportCostEstimateContext links either to the schedule item context that owns it or to an
 * enclosing estimate context, and in the second case it inherits that context's schedule item, so
 * every level can reach its schedule item. Quantities multiply along this chain through the
 * Effective properties. JobpacExportCostEstimateLineContext only pairs one line with its
 * calculation result.
 */
namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    using Calretec.ExpertEstimation.ImportExport.Jobpac;
    using Calretec.ExpertEstimation.Interfaces;
    using System;
    using System.Collections.Generic;

    public class JobpacExportCostEstimateContext
    {
        public IUpdatableCostEstimate CostEstimate { get; }
        public ICostEstimateCalculationResult CostEstimateCalculationResult { get; }
        public JobpacExportCostScheduleItemContext ParentScheduleItemContext { get; }
        public IGroupResource ParentGroupResource { get; }
        public Dictionary<Guid, JobpacExportRowModel> RowsByLineId { get; }
        public decimal BaseQuantity { get; }
        public decimal ParentQuantity { get; }
        public JobpacExportCostEstimateContext ParentCostEstimateContext { get; }

        /// <summary>
        /// Root constructor: ParentCostEstimateContext stays null, which ends the chain for the
        /// Effective properties.
        /// </summary>
        public JobpacExportCostEstimateContext(IUpdatableCostEstimate costEstimate, ICostEstimateCalculationResult costEstimateCalculationResult, JobpacExportCostScheduleItemContext parentScheduleItemContext, decimal parentQuantity = 1.0m, IGroupResource parentGroupResource = null)
        {
            CostEstimate = costEstimate;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            ParentScheduleItemContext = parentScheduleItemContext;
            ParentGroupResource = parentGroupResource;
            RowsByLineId = new Dictionary<Guid, JobpacExportRowModel>();
            // BaseQuantity comes from the group resource the estimate sits under, or is 1 when
            // none is given, so a root estimate does not scale.
            BaseQuantity = parentGroupResource?.BaseQuantity ?? 1.0m;
            ParentQuantity = parentQuantity;
        }

        /// <summary>
        /// Nested constructor; parentCostEstimateContext must not be null, because its
        /// ParentScheduleItemContext is read directly.
        /// </summary>
        public JobpacExportCostEstimateContext(IUpdatableCostEstimate costEstimate, ICostEstimateCalculationResult costEstimateCalculationResult, JobpacExportCostEstimateContext parentCostEstimateContext, decimal parentQuantity = 1.0m, IGroupResource parentGroupResource = null)
        {
            CostEstimate = costEstimate;
            CostEstimateCalculationResult = costEstimateCalculationResult;
            ParentCostEstimateContext = parentCostEstimateContext;
            ParentQuantity = parentQuantity;
            ParentScheduleItemContext = parentCostEstimateContext.ParentScheduleItemContext;
            ParentGroupResource = parentGroupResource;
            RowsByLineId = new Dictionary<Guid, JobpacExportRowModel>();
            BaseQuantity = parentGroupResource?.BaseQuantity ?? 1.0m;
        }

        /// <summary>
        /// Multiplies BaseQuantity up the chain, e.g. a root with 1, a child under a group with
        /// base 2 and a grandchild under base 5 give 1 × 2 × 5 = 10; EffectiveParentQuantity does
        /// the same with ParentQuantity.
        /// </summary>
        public decimal EffectiveBaseQuantity =>
            (ParentCostEstimateContext?.EffectiveBaseQuantity ?? 1.0m) * BaseQuantity;
        public decimal EffectiveParentQuantity =>
            (ParentCostEstimateContext?.EffectiveParentQuantity ?? 1.0m) * ParentQuantity;
    }

    public class JobpacExportCostEstimateLineContext
    {
        public ICostEstimateLine CostEstimateLine { get; }
        public ICostEstimateLineCalculationResult LineResult { get; }

        public JobpacExportCostEstimateLineContext(ICostEstimateLine costEstimateLine, ICostEstimateLineCalculationResult lineResult)
        {
            CostEstimateLine = costEstimateLine;
            LineResult = lineResult;
        }
    }
}
