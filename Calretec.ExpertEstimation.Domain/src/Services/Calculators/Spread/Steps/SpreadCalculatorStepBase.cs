/*
 * Gives the spread calculator's steps a shared run wrapper and a stage. Three abstract bases each
 * fix Stage to Precalculation, Calculate or PostCalculation, and a concrete step supplies only
 * Step and ExecuteStep. Execute records the current step, runs the step's work, reads that step's
 * project messages and maps them to an outcome. Cancellation wins over errors, errors win over
 * warnings, and anything else counts as Success.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public abstract class PreCalculationSpreadCalculatorStep : SpreadCalculatorStepBase
    {
        public override SpreadCalculatorStage Stage => SpreadCalculatorStage.Precalculation;
    }

    public abstract class CalculateSpreadCalculatorStep : SpreadCalculatorStepBase
    {
        public override SpreadCalculatorStage Stage => SpreadCalculatorStage.Calculate;
    }

    public abstract class PostCalculationSpreadCalculatorStep : SpreadCalculatorStepBase
    {
        public override SpreadCalculatorStage Stage => SpreadCalculatorStage.PostCalculation;
    }

    public abstract class SpreadCalculatorStepBase : ISpreadCalculatorStep
    {
        public abstract void ExecuteStep(ISpreadCalculatorContext context);
        /// <summary>
        /// Steps implement ExecuteStep; callers run a step only through Execute, which sets
        /// CurrentStep and builds the outcome.
        /// </summary>
        public ISpreadCalculatorStepResult Execute(ISpreadCalculatorContext context)
        {
            // Set before ExecuteStep, so the context already holds this step while the step runs
            // and when its messages are fetched.
            context.CurrentStep = Step;
            ExecuteStep(context);

            // Read before the cancellation check, even though a cancelled step ignores them.
            IList<ProjectMessage> messages = context.GetProjectMessagesForStep();

            // Cancellation is checked only after the step has finished; a cancelled step returns
            // Cancel even if it logged errors.
            if (context.CancellationToken.IsCancellationRequested)
                return new SpreadCalculatorStepResult(SpreadCalculationOutcome.Cancel);

            // A single error makes the step fail, even alongside warnings.
            if (messages.Any(m => m.Level == ProjectMessageLevel.Error))
                return new SpreadCalculatorStepResult(SpreadCalculationOutcome.Failure);

            // Results built here never carry a FailureReason.
            return messages.Any(m => m.Level == ProjectMessageLevel.Warning)
                ? new SpreadCalculatorStepResult(SpreadCalculationOutcome.SuccessWithWarnings)
                : new SpreadCalculatorStepResult(SpreadCalculationOutcome.Success);
        }

        public abstract SpreadCalculatorStage Stage { get; }

        public abstract SpreadCalculatorStep Step { get; }
    }
}
