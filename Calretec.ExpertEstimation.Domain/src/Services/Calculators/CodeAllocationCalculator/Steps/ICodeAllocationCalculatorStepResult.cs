/*
 * Carries a step's outcome together with a textual failure reason.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public interface ICodeAllocationCalculatorStepResult
    {
        CodeAllocationCalculationOutcome Result { get; }
        string FailureReason { get; }
    }
}
