/*
 * Enumerations for the spread calculation: outcome, stage, step, item calculation steps as bit
 * flags, pool kinds and kinds of margin nomination processor.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Enumerations
{
    public enum SpreadCalculationOutcome
    {
        Success,
        SuccessWithWarnings,
        Failure,
        CriticalFailure,
        Cancel
    }

    public enum SpreadCalculatorStage
    {
        Precalculation,
        Calculate,
        PostCalculation
    }

    public enum SpreadCalculatorStep
    {
        /// <summary>
        /// NotStarted has the value 0, which is the default of any step value that is never set.
        /// </summary>
        NotStarted,
        PrecalculationValidation,
        PrecalculationSetup,
        CalculateAllocations,
        CalculateItems,
        CalculateMatrixItemSellRates,
        PostCalculationTax,
        PostCalculationMisallocations,
        PostCalculationTotals,
        PostCalculationSummations,
        PostCalculationHeadings,
        PostCalculationEmptyResults,
        PostCalculationFinalisation
    }

    /// <summary>
    /// Each member is a single distinct bit, so steps can be combined with the | operator and
    /// tested with &amp; or HasFlag. For example, NominatedItems | RateOnlyItems is 0b0000_1001,
    /// which is 9. Any new member needs its own unused bit, or it will collide with an existing
    /// step.
    /// </summary>
    [Flags]
    public enum SpreadItemCalculationStep
    {
        NominatedItems = 0b0000_0001,
        LockedSellRates = 0b0000_0010,
        RedistributeNonSpreadableResourceTypes = 0b0000_0100,
        RateOnlyItems = 0b0000_1000,
        ProvisionalSumItems = 0b0001_0000,
        NormalItems = 0b0010_0000
    }

    public enum SpreadPoolType
    {
        Direct,
        Overhead,
        Margin,
        Hidden,
        Preadjustment,
        PostAdjustment,
        RiskOpportunity
    }

    public enum SpreadNominationMarginProcessorType
    {
        MarginFromResourceSellRates,
        OverrideMarginAppliedToItem,
        ExtraMarginAppliedToItem
    }

}
