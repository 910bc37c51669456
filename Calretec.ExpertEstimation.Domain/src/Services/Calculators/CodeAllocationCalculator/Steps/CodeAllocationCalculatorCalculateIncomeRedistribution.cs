/*
 * Wraps income redistribution as a Calculate-stage step. ExecuteStep hands the whole shared
 * context to the code set income redistributer, and the base class then turns any messages
 * recorded for this step into the step's outcome.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Steps
{
    public class CodeAllocationCalculatorCalculateIncomeRedistribution : CalculateCodeAllocationCalculatorStep
    {
        private readonly ICodeSetIncomeRedistributer _codeSetIncomeRedistributer;

        public CodeAllocationCalculatorCalculateIncomeRedistribution(ICodeSetIncomeRedistributer codeSetIncomeRedistributer)
        {
            _codeSetIncomeRedistributer = codeSetIncomeRedistributer;
        }

        protected override void ExecuteStep(ICodeSetResourceUsageCalculatorContext context)
        {
            // All the work, including whatever is read from or written to the context, happens
            // inside the redistributer.
            _codeSetIncomeRedistributer.Redistribute(context);
        }

        public override CodeAllocationCalculatorStep Step => CodeAllocationCalculatorStep.CalculateIncomeRedistribution;
    }
}
