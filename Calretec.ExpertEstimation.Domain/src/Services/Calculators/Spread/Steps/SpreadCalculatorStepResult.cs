/*
 * Immutable step outcome with an optional failure reason that defaults to null; both values are
 * set only through the constructor.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorStepResult : ISpreadCalculatorStepResult
    {
        public SpreadCalculatorStepResult(SpreadCalculationOutcome result, string failureReason = null)
        {
            Result = result;
            FailureReason = failureReason;
        }

        public SpreadCalculationOutcome Result { get; }
        public string FailureReason { get; }
    }
}
