/*
 * Declares a calculator that, for the usage context and one schedule item context, returns
 * top-level sell rates as decimals keyed by Guid.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.TopLevelSellRate
{
    public interface ITopLevelResourceSellRateCalculator : IAmACodeAllocationCalculatorDependency
    {
        IDictionary<Guid, decimal> GenerateTopLevelResourceSellRates(ICodeSetResourceUsageCalculatorContext context, Context.ICodeSetScheduleItemCalculatorContext itemContext);
    }
}
