/*
 * Spread result for one direct cost schedule item: sell rate, tax and markup figures, one pool
 * result for each spread kind, and quantity maps per resource type. Every member has a setter, so
 * the object can be filled in over several steps.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate
{
    public interface IDirectCostScheduleItemSpreadResult : IGetPersisted
    {
        bool IsSummation { get; set; }
        decimal? SellRate { get; set; }
        decimal? SellTotal { get; set; }
        decimal? EffectiveMarkup { get; set; }

        decimal? TaxAmount { get; set; }
        decimal? SellRateIncludingTax { get; set; }
        decimal? SellTotalIncludingTax { get; set; }

        decimal? CvPercentage { get; set; }

        ISpreadPoolResult HiddenItemSpread { get; set; }
        ISpreadPoolResult OverheadSpread { get; set; }
        ISpreadPoolResult RiskAndOpportunitySpread { get; set; }
        ISpreadPoolResult PreMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// Margin uses its own result type, which adds allocated margin maps per resource type on
        /// top of the regular and specific pool values.
        /// </summary>
        IMarginSpreadPoolResult MarginSpread { get; set; }

        ISpreadPoolResult PostMarginAdjustmentSpread { get; set; }

        // per resource type, per group
        IDictionary<ResourceType, IDictionary<string, decimal>> UnitQuantitiesFromSpreadPerResourceType { get; set; }
        /// <summary>
        /// Keyed first by resource type, then by a Guid rather than by the string group key used in
        /// the map above.
        /// </summary>
        IDictionary<ResourceType, IDictionary<Guid, decimal>> CarbonFactorQuantitiesFromSpreadPerResourceType { get; set; }
    }
}
