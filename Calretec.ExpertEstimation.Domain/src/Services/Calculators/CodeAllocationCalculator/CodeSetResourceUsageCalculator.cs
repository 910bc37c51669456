/*
 * Runs a code set's calculation as an ordered pipeline of steps that all read and write one shared
 * context. Steps are sorted by Stage and then by Step within a stage, and each returns a status. A
 * critical failure becomes an exception, while a plain failure or a cancel ends the pipeline
 * quietly with whatever the context holds so far. ExpertEstimationException, whether raised here
 * or inside a step, is turned into an exception project message on the context and logged instead
 * of propagating; other exception types escape.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps;
using Calretec.ExpertEstimation.Exceptions;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator
{
    public class CodeSetResourceUsageCalculator : ICodeSetResourceUsageCalculator, IAmACodeAllocationCalculatorDependency
    {
        private readonly IEnumerable<ICodeAllocationCalculatorStep> _codeAllocationCalculationSteps;
        private readonly ICodeSetCalculatorProjectMessageCreator _codeSetCalculatorProjectMessageCreator;

        public CodeSetResourceUsageCalculator(IEnumerable<ICodeAllocationCalculatorStep> codeAllocationCalculationSteps,
            ICodeSetCalculatorProjectMessageCreator codeSetCalculatorProjectMessageCreator)
        {
            _codeAllocationCalculationSteps = codeAllocationCalculationSteps;
            _codeSetCalculatorProjectMessageCreator = codeSetCalculatorProjectMessageCreator;
        }

        public void Calculate(ICodeSetResourceUsageCalculatorContext context)
        {
            try
            {
                // ToArray fixes the sorted order once before any step runs; steps with the same
                // Stage and Step keep their injected order because OrderBy is stable.
                foreach (var step in _codeAllocationCalculationSteps.OrderBy(s => s.Stage).ThenBy(s => s.Step).ToArray())
                {
                    var status = step.Execute(context);
                    if (status.Result == CodeAllocationCalculationOutcome.CriticalFailure)
                    {
                        // Thrown so the catch below reports it through the same path as exceptions
                        // raised inside steps.
                        throw new ExpertEstimationException(status.FailureReason);
                    }

                    if (status.Result == CodeAllocationCalculationOutcome.Failure)
                    {
                        return;
                    }
                    
                    if (status.Result == CodeAllocationCalculationOutcome.Cancel)
                    {
                        return;
                    }
                }
            }
            catch (ExpertEstimationException e)
            {
                _codeSetCalculatorProjectMessageCreator.GenerateCodeAllocationCalculationExceptionMessage(context, e.Message);
                Log.Error(e, "[SC] - Calculate - A Code Allocation Calculation Error occurred");
            }
        }
    }
}
