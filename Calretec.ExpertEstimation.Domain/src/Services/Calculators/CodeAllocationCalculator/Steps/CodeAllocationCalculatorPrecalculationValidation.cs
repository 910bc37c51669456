/*
 * Runs before the calculation and asks the message creator for messages about ignored direct cost
 * schedule allocations and then about ignored overhead cost schedule allocations.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.ProjectMessageCreator;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public class CodeAllocationCalculatorPrecalculationValidation : PreCalculationCodeAllocationCalculatorStep
    {
        private readonly ICodeSetCalculatorProjectMessageCreator _codeSetCalculatorProjectMessageCreator;

        public CodeAllocationCalculatorPrecalculationValidation(
            ICodeSetCalculatorProjectMessageCreator codeSetCalculatorProjectMessageCreator
        )
        {
            _codeSetCalculatorProjectMessageCreator = codeSetCalculatorProjectMessageCreator;
        }

        protected override void ExecuteStep(ICodeSetResourceUsageCalculatorContext context)
        {
            // The outcome comes from the messages the context reports for this step afterwards: an
            // Error-level message makes Execute return Failure, and a Warning-level message with
            // no error makes it return SuccessWithWarnings.
            _codeSetCalculatorProjectMessageCreator.GenerateMessagesForIgnoredDirectCostScheduleAllocations(context);
            _codeSetCalculatorProjectMessageCreator.GenerateMessagesForIgnoredOverheadCostScheduleAllocations(context);
        }

        public override CodeAllocationCalculatorStep Step => CodeAllocationCalculatorStep.PrecalculationValidation;
    }
}
