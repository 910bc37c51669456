/*
 * Carries a step's outcome with an optional failure reason. The base Execute supplies only the
 * outcome, so FailureReason stays null there.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public class CodeAllocationCalculatorStepResult : ICodeAllocationCalculatorStepResult
    {
        public CodeAllocationCalculatorStepResult(CodeAllocationCalculationOutcome result, string failureReason = null)
        {
            Result = result;
            FailureReason = failureReason;
        }

        public CodeAllocationCalculationOutcome Result { get; }
        public string FailureReason { get; }
    }
}
