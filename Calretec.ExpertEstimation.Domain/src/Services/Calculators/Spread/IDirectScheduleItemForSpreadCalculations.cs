/*
 * Describes a direct cost schedule item as the spread calculation sees it. This covers which pools
 * it receives from, its rates, its nomination and margin settings, its compiled formula and its
 * result. The six Receives flags are read-only, but OverrideReceivesFromPool replaces all of them
 * in one call.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public interface IDirectScheduleItemForSpreadCalculations : IScheduleItemForSpreadCalculations, IAccumulateResourceUsage
    {
        bool IsHidden { get; }

        bool ReceivesOverheadSpread { get; }
        bool ReceivesMarginSpread { get; }
        bool ReceivesPreAdjustmentSpread { get; }
        bool ReceivesPostAdjustmentSpread { get; }
        bool ReceivesRiskAndOpportunitiesSpread { get; }
        bool ReceivesHiddenItemSpread { get; }

        /// <summary>
        /// Nullable, so an item may hold no locked sell rate, and likewise no provisional sum
        /// below.
        /// </summary>
        decimal? LockedSellRate { get; }
        decimal? ProvisionalSum { get; }
        decimal NominationValue { get; }
        NominationType NominationType { get; }
        MarginType MarginType { get; }
        ApplyMarginToItemType ApplyToItemType { get; }

        /// <summary>
        /// Populated for non-summation matrix items
        /// </summary>
        MatrixItemIdentifier MatrixItemIdentifier { get; }

        /// <summary>
        /// The only settable property here, so a compiled formula can be attached after the item
        /// exists.
        /// </summary>
        IFormula<DirectCostScheduleItemCalculationContext> CompiledFormula { get; set; }

        /// <summary>
        /// This property will state if differs from ExcludedFromProject. 
        /// As it will also know if a contributing formula item has been exed by a Markup Ex-ing 
        /// </summary>
        bool IsEffectivelyExcluded { get; }

        IDirectCostScheduleItemCalculationResult GetResult();

        decimal? CostEstimateEstimatedTotal { get; }

        Calculations.CalculatedEntities.ResourceUsage CostEstimateResourceUsage { get; }

        /// <summary>
        /// Takes the six flags in the same order as the Receives properties above: overhead,
        /// margin, pre-adjustment, post-adjustment, risk and opportunities, hidden.
        /// </summary>
        void OverrideReceivesFromPool(
            bool receivesOverhead,
            bool receivesMargin,
            bool receivesPreAdjustment,
            bool receivesPostAdjustment,
            bool receivesRiskAndOpportunities,
            bool receivesHiddden);
    }
}
