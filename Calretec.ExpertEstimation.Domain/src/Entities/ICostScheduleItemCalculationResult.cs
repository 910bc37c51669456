/*
 * Describes the calculated figures for one cost schedule item: quantity, estimated totals and
 * rates, resource usage, any formula error, exclusion, and the lines and defines that its formula
 * refers to. Most members have setters, while LineNumber, ItemType, ItemState and
 * ReferencedDefines are get-only. The direct and overhead variants each add a compiled formula
 * typed to their own calculation context.
 */
namespace Calretec.ExpertEstimation.Domain.Entities
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;
    using Calretec.ExpertEstimation.Dtos;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Utils;

    public interface ICostScheduleItemCalculationResult
        : IEntity, IIdentifiable, IScheduleItemResourceTypeTotals, IResourceTypeTotals, IAccumulateResourceUsage
        , IAccumulateMatrixItemUsage
    {
        int LineNumber { get; }

        CostScheduleItemType ItemType { get; }

        CostScheduleItemState ItemState { get; }

        bool IsSummation { get; set; }

        decimal? Quantity { get; set; }

        decimal? EstimatedTotal { get; set; }

        decimal? EstimatedTotalExcludingResourcesWithSellRates { get; set; }

        decimal? EstimatedRate { get; set; }

        decimal? CostEstimateEstimatedTotal { get; set; }

        decimal? CostEstimateEstimatedRate { get; set; }

        ResourceUsage CostEstimateResourceUsage { get; set; }

        string FormulaError { get; set; }

        bool IsEffectivelyExcluded { get; set; }

        ICostEstimateCalculationResult CostEstimateCalculationResult { get; set; }

        /// <summary>
        /// Referenced lines are held as Range&lt;int&gt; values, not as single line numbers.
        /// </summary>
        Range<int>[] ReferencedLines { get; set; }

        /// <summary>
        /// Get-only, so callers add entries to this string-keyed dictionary in place and cannot
        /// replace it through the interface.
        /// </summary>
        Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; }
    }

    /// <summary>
    /// Extends the common result with a compiled formula bound to
    /// DirectCostScheduleItemCalculationContext and an IsHidden flag that has no setter here.
    /// </summary>
    public interface IDirectCostScheduleItemCalculationResult : ICostScheduleItemCalculationResult
    {
        /// <summary>
        /// Should be filled when we start to process resource ESR calculation for 
        /// the project finished calculation state
        /// </summary>
        Calculations.ExpressionLanguage.IFormula<DirectCostScheduleItemCalculationContext> CompiledFormula { get; set; }

        bool IsHidden { get; }
    }

    /// <summary>
    /// Same shape as the direct variant, except that its compiled formula is bound to
    /// OverheadCostScheduleItemCalculationContext and it has no IsHidden flag.
    /// </summary>
    public interface IOverheadCostScheduleItemCalculationResult : ICostScheduleItemCalculationResult
    {
        /// <summary>
        /// Should be filled when we start to process resource ESR calculation for 
        /// the project finished calculation state
        /// </summary>
        Calculations.ExpressionLanguage.IFormula<OverheadCostScheduleItemCalculationContext> CompiledFormula { get; set; }
    }
}
