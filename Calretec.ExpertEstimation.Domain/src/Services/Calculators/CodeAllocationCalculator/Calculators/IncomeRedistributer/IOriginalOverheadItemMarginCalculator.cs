/*
 * Declares a calculator that reads the usage context and returns a ResourceType-to-decimal
 * dictionary, the same shape as OriginalOverheadMarginAppliedToItems in the redistribution
 * context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public interface IOriginalOverheadItemMarginCalculator : IAmACodeAllocationCalculatorDependency
    {
        Dictionary<ResourceType, decimal> GetOriginalOverheadItemMarginPerResourceType(ICodeSetResourceUsageCalculatorContext context);
    }
}
