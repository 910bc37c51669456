using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer.Steps
{
    /// <summary>
    /// Take all removed OH margins and assign the redistributed margins to all OH items.
    /// Removed OH margins minus redistributed OH margin represent the MARGIN that is to be added to the income
    /// Redistributed OH margins minus removed OH margin therefore represents the MARGIN value that can be REMOVED from the income (Redistribution cost)
    /// </summary>
    public class CodeSetIncomeRedistributionSetupStep : ICodeSetIncomeRedistributerStep, IAmACodeAllocationCalculatorDependency
    {
        private readonly IRedistributeResourceTypeValueHelper _redistributeResourceTypeValueHelper;

        public CodeSetIncomeRedistributionSetupStep(IRedistributeResourceTypeValueHelper redistributeResourceTypeValueHelper)
        {
            _redistributeResourceTypeValueHelper = redistributeResourceTypeValueHelper;
        }

        public Domain.Enumerations.CodeSetIncomeRedistributerStep Step =>
            CodeSetIncomeRedistributerStep.Setup;

        /// <summary>
        /// The order matters: original overhead margin assignments are allocated first, and the
        /// remaining total margin per resource type is added on top of AllocatedMargins.
        /// </summary>
        public void Execute(ICodeSetResourceUsageCalculatorContext context,
                            IIncomeRedistributionCalculatorContext redistributionContext)
        {
            //  Original OH margin assignments
            _redistributeResourceTypeValueHelper.RedistributeResourceTypeValue(redistributionContext,
                                                                               c => c.RemainingOverheadMarginAppliedToItems,
                                                                               c => c.AllocatedMargins);

            //  Remaining LM is any difference between the OH and LM. Add it on afterwards
            _redistributeResourceTypeValueHelper.RedistributeResourceTypeValue(redistributionContext,
                                                                               c => c.RemainingTotalMarginPerResourceType,
                                                                               c => c.AllocatedMargins);
        }
    }
}
