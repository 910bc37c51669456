/*
 * Declares a builder that turns the usage context into a redistribution context, together with
 * that context: seven dictionaries, each mapping ResourceType to a decimal, for original,
 * remaining, removed and allocated margins and for remaining overhead cost.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public interface IIncomeRedistributionCalculatorContextBuilder : IAmACodeAllocationCalculatorDependency
    {
        IIncomeRedistributionCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context);
    }

    public interface IIncomeRedistributionCalculatorContext
    {
        /// <summary>
        /// Each dictionary is concrete and get-only, so its entries can change while the reference
        /// stays fixed; the redistribution helper picks any two of them through selector functions.
        /// </summary>
        Dictionary<ResourceType, decimal> RemovedMargin { get; }
        Dictionary<ResourceType, decimal> OriginalOverheadMarginAppliedToItems { get; }
        Dictionary<ResourceType, decimal> OriginalTotalMarginPerResourceType { get; }
        Dictionary<ResourceType, decimal> RemainingOverheadMarginAppliedToItems { get; }
        Dictionary<ResourceType, decimal> RemainingTotalMarginPerResourceType { get; }
        Dictionary<ResourceType, decimal> AllocatedMargins { get; }
        Dictionary<ResourceType, decimal> RemainingOverheadCost { get; }
    }
}
