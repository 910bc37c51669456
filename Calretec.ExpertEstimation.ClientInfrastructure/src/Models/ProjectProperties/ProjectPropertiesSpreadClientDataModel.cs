/*
 * The project-properties section for spreading and rounding of sell values. It holds the rounding
 * settings (a round-up flag, decimal places for the sell total, a misclose threshold and a list of
 * value brackets), flags placing allocations relative to each spread stage, the spread calculation
 * type, the handling of zero-value items, and upper and lower effective markup thresholds. Section
 * always reports Spreading. The constructor only assigns values and checks no ranges.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties
{
    public class ProjectPropertiesSpreadClientDataModel : IProjectPropertiesClientDataModel
    {
        public ProjectPropertiesSpreadClientDataModel(
            bool alwaysRoundupSellRates,
            int sellTotalRoundToDecimalPlaces,
            decimal miscloseThreshold,
            List<ProjectPropertiesSpreadRoundingBracketClientDataModel> roundingBrackets,
            bool allocationsReceiveNormalSpread,
            bool allocationsBeforeHiddenSpread,
            bool allocationsBeforeOverheadSpread,
            bool allocationsBeforeRiskAndOpportunitySpread,
            bool allocationsBeforePreMarginSpread,
            bool allocationsBeforeMarginSpread,
            bool allocationsBeforePostMarginSpread,
            SpreadCalculationType spreadCalculationType,
            SpreadAllocationToZeroValueItems spreadAllocationToZeroValueType,
            decimal effectiveMarkupUpperThreshold,
            decimal effectiveMarkupLowerThreshold,
            bool rateOnlyItemsUseSameRoundingRulesAsContributingItems,
            bool lockedSellRatesNominatedValuesAreSubjectToRounding
        )
        {
            AlwaysRoundupSellRates = alwaysRoundupSellRates;
            SellTotalRoundToDecimalPlaces = sellTotalRoundToDecimalPlaces;
            MiscloseThreshold = miscloseThreshold;
            RoundingBrackets = roundingBrackets;
            AllocationsReceiveNormalSpread = allocationsReceiveNormalSpread;
            AllocationsBeforeHiddenSpread = allocationsBeforeHiddenSpread;
            AllocationsBeforeOverheadSpread = allocationsBeforeOverheadSpread;
            AllocationsBeforeRiskAndOpportunitySpread = allocationsBeforeRiskAndOpportunitySpread;
            AllocationsBeforePreMarginSpread = allocationsBeforePreMarginSpread;
            AllocationsBeforeMarginSpread = allocationsBeforeMarginSpread;
            AllocationsBeforePostMarginSpread = allocationsBeforePostMarginSpread;
            SpreadCalculationType = spreadCalculationType;
            SpreadAllocationToZeroValueType = spreadAllocationToZeroValueType;
            EffectiveMarkupUpperThreshold = effectiveMarkupUpperThreshold;
            EffectiveMarkupLowerThreshold = effectiveMarkupLowerThreshold;
            RateOnlyItemsUseSameRoundingRulesAsContributingItems = rateOnlyItemsUseSameRoundingRulesAsContributingItems;
            LockedSellRatesNominatedValuesAreSubjectToRounding = lockedSellRatesNominatedValuesAreSubjectToRounding;
        }

        public bool AlwaysRoundupSellRates { get; set; }

        /// <summary>
        /// A plain int with no range check, so a negative or very large count is stored as given.
        /// </summary>
        public int SellTotalRoundToDecimalPlaces { get; set; }

        public decimal MiscloseThreshold { get; set; }

        /// <summary>
        /// The brackets are kept in the order given and are not sorted or checked for overlap here;
        /// the list is stored by reference.
        /// </summary>
        public List<ProjectPropertiesSpreadRoundingBracketClientDataModel> RoundingBrackets { get; set; }

        public bool AllocationsReceiveNormalSpread { get; set; }

        /// <summary>
        /// The AllocationsBefore flags are independent, one for each spread stage: hidden,
        /// overhead, risk and opportunity, pre-margin, margin and post-margin.
        /// </summary>
        public bool AllocationsBeforeHiddenSpread { get; set; }

        public bool AllocationsBeforeOverheadSpread { get; set; }

        public bool AllocationsBeforeRiskAndOpportunitySpread { get; set; }

        public bool AllocationsBeforePreMarginSpread { get; set; }

        public bool AllocationsBeforeMarginSpread { get; set; }

        public bool AllocationsBeforePostMarginSpread { get; set; }

        public SpreadCalculationType SpreadCalculationType { get; set; }

        public SpreadAllocationToZeroValueItems SpreadAllocationToZeroValueType { get; set; }
        /// <summary>
        /// The upper and lower thresholds are separate decimals; nothing here keeps the lower at or
        /// below the upper.
        /// </summary>
        public decimal EffectiveMarkupUpperThreshold { get; set; }

        public decimal EffectiveMarkupLowerThreshold { get; set; }
        public bool RateOnlyItemsUseSameRoundingRulesAsContributingItems { get; set; }
        public ProjectPropertiesSection Section => ProjectPropertiesSection.Spreading;

        /// <summary>
        /// Sits after Section but is a setting like the others and is set in the constructor.
        /// </summary>
        public bool LockedSellRatesNominatedValuesAreSubjectToRounding { get; set; }
    }
}
