/*
 * Post-calculation step that closes a run. It first generates the misclose message and the
 * effective markup threshold messages. It then marks the project spread result as calculated and
 * stamps it with the time taken from the context's SystemTime.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps
{
    public class SpreadCalculatorPostCalculationFinalisationStep : PostCalculationSpreadCalculatorStep
    {
        private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;

        public SpreadCalculatorPostCalculationFinalisationStep(ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
        {
            _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
        }

        public override void ExecuteStep(ISpreadCalculatorContext context)
        {
            // Messages from both generators are collected by the base Execute after this method
            // returns and can turn the outcome into Failure or SuccessWithWarnings.
            _spreadCalculatorProjectMessageCreator.GenerateMiscloseMessage(context);
            _spreadCalculatorProjectMessageCreator.GenerateEffectiveMarkupThresholdProjectMessages(context);

            // These are set only after both generators return; if either throws, the result is not
            // flagged or timestamped.
            context.ProjectSpreadResult.HasSpreadCalculationBeenPerformed = true;
            // The time comes from the context's SystemTime delegate, not from reading the clock
            // directly.
            context.ProjectSpreadResult.DateLastCalculated = context.SystemTime();
        }

        public override SpreadCalculatorStep Step => SpreadCalculatorStep.PostCalculationFinalisation;
    }
}
