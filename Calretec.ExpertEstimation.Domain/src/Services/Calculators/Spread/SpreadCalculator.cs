/*
 * Runs an ordered series of calculation steps against one shared context. It returns the project
 * spread result the steps built up, or null when a step stops the run.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Steps;
using Calretec.ExpertEstimation.Exceptions;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class SpreadCalculator : ISpreadCalculator
    {
        private readonly IEnumerable<ISpreadCalculatorStep> _spreadCalculationSteps;
        private readonly ISpreadCalculatorProjectMessageCreator _spreadCalculatorProjectMessageCreator;

        public SpreadCalculator(IEnumerable<ISpreadCalculatorStep> spreadCalculationSteps, ISpreadCalculatorProjectMessageCreator spreadCalculatorProjectMessageCreator)
        {
            _spreadCalculationSteps = spreadCalculationSteps;
            _spreadCalculatorProjectMessageCreator = spreadCalculatorProjectMessageCreator;
        }

        public ProjectSpreadResult Calculate(SpreadCalculatorContext context)
        {
            try
            {
                // Steps are sorted by Stage, then Step, on every call. OrderBy is stable, so steps
                // with equal Stage and Step keep their injected order.
                var steps = _spreadCalculationSteps.OrderBy(s => s.Stage).ThenBy(s => s.Step).ToArray();

                foreach (var step in steps)
                {
                    var stepResult = step.Execute(context);

                    // A critical failure is raised as an exception so the catch below records a
                    // project message and logs it. Failure and Cancel return null without a
                    // message, leaving the context as the earlier steps left it.
                    if (stepResult.Result == SpreadCalculationOutcome.CriticalFailure)
                        throw new ExpertEstimationException(stepResult.FailureReason);

                    if (stepResult.Result == SpreadCalculationOutcome.Failure)
                        return null;

                    if (stepResult.Result == SpreadCalculationOutcome.Cancel)
                        return null;
                }

                return context.ProjectSpreadResult;
            }
            catch (ExpertEstimationException ex)
            {
                // Only ExpertEstimationException is handled here, whether thrown above or by a
                // step; other exceptions reach the caller.
                _spreadCalculatorProjectMessageCreator.GenerateSpreadExceptionMessage(context, ex.Message);
                Log.Error(ex, "[SC] - Calculate - A Spread Calculation Error occurred");
                return null;
            }
        }
    }
}
