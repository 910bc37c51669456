/*
 * Calculated result for one cost schedule item. It combines estimated and anticipated rates and
 * totals, cost-estimate-level totals and resource usage, formula and exclusion state, referenced
 * lines and defines, and carbon factor usage. It is an identifiable shard that accumulates both
 * resource usage and matrix item usage and can be persisted.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Entities.CostSchedule
{
    public interface ICostScheduleItemCalculationResult : IEntity, IIdentifiable, IScheduleItemResourceTypeTotals, IAccumulateResourceUsage, IAccumulateMatrixItemUsage, IShard, IGetPersisted
    {
        CostScheduleItemType ItemType { get; }
        CostScheduleItemState ItemState { get; }
        bool IsSummation { get; set; }
        bool IsFormula { get; set; }
        /// <summary>
        /// Quantity, every rate and total, and the percentage differences are nullable decimals, so
        /// a missing value is distinct from zero and readers must allow for null.
        /// </summary>
        decimal? Quantity { get; set; }
        decimal? EstimatedTotal { get; set; }
        decimal? EstimatedTotalExcludingResourcesWithSellRates { get; set; }
        decimal? EstimatedRate { get; set; }
        decimal? AnticipatedRate { get; set; }
        decimal? AnticipatedTotal { get; set; }
        decimal? ItemAnticipatedRate { get; set; }
        decimal? ItemAnticipatedTotal { get; set; }
        decimal? AnticipatedPercentageDifference { get; set; }
        decimal? ItemAnticipatedPercentageDifference { get; set; }
        decimal? CostEstimateEstimatedTotal { get; set; }
        decimal? CostEstimateTotalExcludingResourcesWithSellRates { get; set; }
        decimal? CostEstimateEstimatedRate { get; set; }
        ResourceUsage CostEstimateResourceUsage { get; set; }
        string FormulaError { get; set; }
        bool IsEffectivelyExcluded { get; set; }
        /// <summary>
        /// Guid linking this item result to a cost estimate calculation result; getter only, unlike
        /// most of the calculated values, which have setters.
        /// </summary>
        Guid CostEstimateCalculationResultId { get; }
        Range<int>[] ReferencedLines { get; set; }
        Dictionary<string, ReferencedDefine> ReferencedDefines { get; }
        Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }
        Dictionary<Guid, decimal> CombinedCarbonFactorUsage { get; set; }
    }
}
