/*
 * Gives every step one Execute routine. It marks the step as current on the context, runs the
 * subclass work, then works out the outcome from cancellation and from the project messages
 * reported for the step.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public abstract class CodeAllocationCalculatorStepBase : ICodeAllocationCalculatorStep, IAmACodeAllocationCalculatorDependency
    {
        public ICodeAllocationCalculatorStepResult Execute(ICodeSetResourceUsageCalculatorContext context)
        {
            // This is set before ExecuteStep, so the context knows which step is running while the
            // subclass works and when the step's messages are looked up.
            context.CurrentStep = Step;

            ExecuteStep(context);

            var generatedMessages = context.GetProjectMessagesForStep();

            // The checks run in priority order Cancel, Failure, SuccessWithWarnings, Success. For
            // example, a cancelled run with an Error message returns Cancel, and one Error plus
            // one Warning returns Failure.
            if (context.CancellationToken.IsCancellationRequested)
            {
                return new CodeAllocationCalculatorStepResult(CodeAllocationCalculationOutcome.Cancel);
            }

            if (generatedMessages.Any(m => m.Level == ProjectMessageLevel.Error))
            {
                return new CodeAllocationCalculatorStepResult(CodeAllocationCalculationOutcome.Failure);
            }

            if (generatedMessages.Any(m => m.Level == ProjectMessageLevel.Warning))
            {
                return new CodeAllocationCalculatorStepResult(CodeAllocationCalculationOutcome.SuccessWithWarnings);
            }

            return new CodeAllocationCalculatorStepResult(CodeAllocationCalculationOutcome.Success);
        }

        protected abstract void ExecuteStep(ICodeSetResourceUsageCalculatorContext context);

        public abstract CodeAllocationCalculatorStage Stage { get; }
        public abstract CodeAllocationCalculatorStep Step { get; }
    }
}
