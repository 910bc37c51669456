/*
 * Enumerations for a code allocation calculation: its outcome, what it runs for, its stage and its
 * step, plus the steps of code set income redistribution.
 */
namespace Calretec.ExpertEstimation.Domain.Enumerations
{
    public enum CodeAllocationCalculationOutcome
    {
        Success,
        SuccessWithWarnings,
        Failure,
        CriticalFailure,
        Cancel
    }

    public enum CodeAllocationCalculationTarget
    {
        Report,
        Export,
        Internal
    }

    public enum CodeAllocationCalculatorStage
    {
        Precalculation,
        Calculate,
        PostCalculation
    }

    public enum CodeAllocationCalculatorStep
    {
        /// <summary>
        /// NotStarted has the value 0, so a step field that is never set reads as NotStarted.
        /// </summary>
        NotStarted,
        PrecalculationValidation,
        CalculateIncomeRedistribution,
        CalculateDirectCostItems,
        CalculateOverheadCostItems,
        PostCalculationProcessResultsForInternalCalculations,
    }

    public enum CodeSetIncomeRedistributerStep
    {
        /// <summary>
        /// Values follow the declaration order, 0 through 4, so any numeric comparison of steps
        /// depends on this order.
        /// </summary>
        Setup,
        OverheadCostRemoval,
        MarginCostRemoval,
        Redistribute,
        OverheadAssignment
    }

}
