/*
 * Reports a step's outcome as a SpreadCalculationOutcome plus a failure reason string.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public interface ISpreadCalculatorStepResult
    {
        SpreadCalculationOutcome Result { get; }
        string FailureReason { get; }
    }
}
