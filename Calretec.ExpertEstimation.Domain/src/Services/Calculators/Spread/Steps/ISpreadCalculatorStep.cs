/*
 * Defines a calculation step tagged with a stage and step value, which executes against the shared
 * context and returns a step result.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public interface ISpreadCalculatorStep
    {
        ISpreadCalculatorStepResult Execute(ISpreadCalculatorContext context);
        SpreadCalculatorStage Stage { get; }
        SpreadCalculatorStep Step { get; }
    }
}
