/*
 * Adds the non-margin markup of one resource type to the current sell rates of that type's
 * resources. The markup is turned into a factor of the type's total minus its escalation. Each
 * eligible resource's rate then grows by its calculated rate times that factor, so the markup is
 * charged on the cost rate and not on the rate as already marked up. Only ids already present in
 * CurrentResourceSellRates are updated, and no new entries are created.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.EffectiveSellRates
{
    public class NonMarkupMarginResourceSellRateApplicator : INonMarkupMarginResourceSellRateApplicator, IAmACodeAllocationCalculatorDependency
    {
        private readonly INonMarginMarkupCalculator _nonMarginMarkupCalculator; 

        public NonMarkupMarginResourceSellRateApplicator(
            INonMarginMarkupCalculator nonMarginMarkupCalculator 
            )
        {
            _nonMarginMarkupCalculator = nonMarginMarkupCalculator; 
        }

        /// <summary>
        ///  Calculates the non margin markup and applies it to the current sell rates based on the cost schedule item calculation model and the calculate context
        /// </summary>
        public void ApplyNonMarginMarkupToSellRates(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType)
        { 
            decimal nonMarginMarkup = _nonMarginMarkupCalculator.Calculate(context, effectiveSellRateCalculatorContext, resourceType);
            // When there is no markup, the rates are left unchanged.
            if(nonMarginMarkup == decimal.Zero)
                return;
             
            decimal resourceTypeEscalationValue = effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.GetResourceTypeEscalationValue(resourceType);

            // Example: a type total of 1000 with escalation of 100 gives 900. A markup of 45 then
            // gives a factor of 0.05, so a resource with calculated rate 20 gains 1.
            decimal estimatedTotalExcludingEscalation = effectiveSellRateCalculatorContext.CostScheduleItemCalculationModel.ResourceTypeTotals.GetValueOrDefault(resourceType).GetValueOrDefault() - resourceTypeEscalationValue; 

            // A denominator that is approximately zero gives a factor of zero, so nothing is
            // applied instead of dividing by a tiny or zero value.
            decimal markupFactor = estimatedTotalExcludingEscalation.IsApproxZero() ? decimal.Zero : nonMarginMarkup / estimatedTotalExcludingEscalation;
             
            if(markupFactor != decimal.Zero)
            {
                (from resourceResult in context.ResourceResultsById.Values.Where(resourceResult => ResourceResultIsRequired(effectiveSellRateCalculatorContext, resourceType, resourceResult))
                 select new
                        {
                         ResourceId = resourceResult.Id,
                         FactoredRate = resourceResult.CalculatedRate * markupFactor 
                        })
                    .ForEach(rkvp =>
                     {
                         // The += on the indexer needs the key to exist already, and
                         // ResourceResultIsRequired checks this with ContainsKey before any
                         // update.
                         effectiveSellRateCalculatorContext.CurrentResourceSellRates[rkvp.ResourceId] += rkvp.FactoredRate;
                     });
            }
        }

        /// <summary>
        /// Null results, results of other resource types and resources with no current sell rate
        /// are left out.
        /// </summary>
        private static bool ResourceResultIsRequired(ICodeSetResourceUsageResourceEffectiveSellRateCalculatorContext effectiveSellRateCalculatorContext, ResourceType resourceType, IResourceForAccumulatingUsage resourceResult)
        {
            return resourceResult != null 
                   && resourceResult.ResourceType == resourceType 
                   && effectiveSellRateCalculatorContext.CurrentResourceSellRates.ContainsKey(resourceResult.Id);
        }
    }
}
