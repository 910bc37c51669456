/*
 * Holds the mutable per-type totals for one sell-rate pass. The constructor sets the cost total to
 * the type's total minus escalation. The margin calculator then subtracts costs from it and adds
 * to TotalMargin, and the generator reads both values to derive its margin factor.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class ResourceSellRatesForResourceTypeCalculatorContext : IResourceSellRatesForResourceTypeCalculatorContext
    {
        public decimal CostTotalExcludingResourcesWithSellRates { get; set; }

        public ResourceType ResourceType { get; }

        public ResourceSellRatesForResourceTypeCalculatorContext(ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType)
        {
            decimal resourceTypeEscalationValue = effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.GetResourceTypeEscalationValue(resourceType);
             
            // A type with no total gives null minus escalation, which is null, so the cost total
            // falls back to 0.
            CostTotalExcludingResourcesWithSellRates = (effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.ResourceTypeTotals.GetValueOrDefault(resourceType) - resourceTypeEscalationValue) ?? 0;
              
            ResourceType = resourceType; 
        }

        /// <summary>
        /// TotalMargin starts at zero and grows only through the margin calculator.
        /// </summary>
        public decimal TotalMargin { get; set; }
    }
}
