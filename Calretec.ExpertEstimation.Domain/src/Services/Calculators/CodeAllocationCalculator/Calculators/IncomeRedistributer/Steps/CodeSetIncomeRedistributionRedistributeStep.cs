/*
 * Income redistribution step whose Step value is Redistribute. It does its work through the shared
 * redistribute helper: it makes two calls, each passing the redistribution context and two
 * selectors over it. The code-set usage context parameter is not used.
 */
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer.Steps
{
    public class CodeSetIncomeRedistributionRedistributeStep : ICodeSetIncomeRedistributerStep, IAmACodeAllocationCalculatorDependency
    {
        private readonly IRedistributeResourceTypeValueHelper _redistributeResourceTypeValueHelper;

        public CodeSetIncomeRedistributionRedistributeStep(IRedistributeResourceTypeValueHelper redistributeResourceTypeValueHelper)
        {
            _redistributeResourceTypeValueHelper = redistributeResourceTypeValueHelper;
        }

        /// <summary>
        /// This Step value sets the step apart from the Setup and OverheadCostRemoval steps.
        /// </summary>
        public Domain.Enumerations.CodeSetIncomeRedistributerStep Step =>
            CodeSetIncomeRedistributerStep.Redistribute;

        public void Execute(ICodeSetResourceUsageCalculatorContext context,
                            IIncomeRedistributionCalculatorContext redistributionContext)
        {
            // The first call pairs RemovedMargin with RemainingOverheadCost.
            _redistributeResourceTypeValueHelper.RedistributeResourceTypeValue(redistributionContext,
                                                                               c => c.RemovedMargin,
                                                                               c => c.RemainingOverheadCost);

            // The second call pairs OriginalOverheadMarginAppliedToItems with the same
            // RemainingOverheadCost selector, and runs after the first call.
            _redistributeResourceTypeValueHelper.RedistributeResourceTypeValue(redistributionContext,
                                                                               c => c.OriginalOverheadMarginAppliedToItems,
                                                                               c => c.RemainingOverheadCost);
        }
    }
}
