/*
 * Declares one step of the code allocation calculation. A step runs against the shared usage
 * context, reports an outcome, and identifies itself by stage and step enum values.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public interface ICodeAllocationCalculatorStep : IAmACodeAllocationCalculatorDependency
    {
        /// <summary>
        /// The context is the only argument, so data for the run reaches a step through it.
        /// </summary>
        ICodeAllocationCalculatorStepResult Execute(ICodeSetResourceUsageCalculatorContext context);
        /// <summary>
        /// Stage and Step identify where this step belongs without inspecting its type.
        /// </summary>
        CodeAllocationCalculatorStage Stage { get; }
        CodeAllocationCalculatorStep Step { get; }
    }
}
