/*
 * Declares a calculator that reads the usage context and returns a ResourceType-to-decimal
 * dictionary, the same shape as OriginalTotalMarginPerResourceType in the redistribution context.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public interface IOriginalTotalMarginCalculator : IAmACodeAllocationCalculatorDependency
    {
        Dictionary<ResourceType, decimal> GetOriginalTotalMarginPerResourceType(ICodeSetResourceUsageCalculatorContext context);
    }
}
