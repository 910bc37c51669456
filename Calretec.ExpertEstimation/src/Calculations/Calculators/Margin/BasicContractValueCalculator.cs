/*
 * Adds the estimated cost total, every margin amount held in the project margin results and the
 * fixed margin total to give one basic contract value. The provisional sum total is added on top
 * only when the caller asks for it. The four per-resource-type override and extra margin totals
 * are summed over every entry of the resource type results dictionary.
 */
using System.Linq;

using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
    public class BasicContractValueCalculator : IBasicContractValueCalculator
    {
        public decimal CalculateValue(
            decimal estimatedCostTotal,
            IProjectMarginResults projectMarginResults, 
            decimal fixedMarginTotal, 
            decimal provisionalSumTotal,
            bool includeProvisionalSumTotal)
        {
            // Both the results object and its resource type dictionary are required, because the
            // Sum calls below enumerate the dictionary.
            if (projectMarginResults == null || projectMarginResults.ResourceTypeMarginResults == null)
                throw new ExpertEstimationException("No Margin Settings data has been supplied for calculation.");

            // Only the two margins from resources with sell rates are nullable, and a missing one
            // counts as zero. For example, a cost of 1000, a direct margin of 100, a fixed margin
            // of 50 and all else zero gives 1150.
            var basicContractValue =
                estimatedCostTotal +
                (projectMarginResults.DirectMarginFromResourcesWithSellRates ?? decimal.Zero) +
                projectMarginResults.DirectMarginFromResourcesWithoutSellRates +
                (projectMarginResults.OverheadMarginFromResourcesWithSellRates ?? decimal.Zero) +
                projectMarginResults.OverheadMarginFromResourcesWithoutSellRates +
                projectMarginResults.RiskAndOpportunitiesMargin +
                projectMarginResults.PremarginAdjustmentsMargin +
                projectMarginResults.ProvisionalSumsMargin +
                projectMarginResults.PostmarginAdjustment +
                projectMarginResults.ResourceTypeMarginResults.Sum(r => r.Value.DirectItemsOverrideMarginTotal) +
                projectMarginResults.ResourceTypeMarginResults.Sum(r => r.Value.DirectItemsExtraMarginTotal) +
                projectMarginResults.ResourceTypeMarginResults.Sum(r => r.Value.OverheadItemsOverrideMarginTotal) +
                projectMarginResults.ResourceTypeMarginResults.Sum(r => r.Value.OverheadItemsExtraMarginTotal) +
                fixedMarginTotal;

            // The provisional sum total is always passed in, but it counts only when the flag is
            // set.
            if (includeProvisionalSumTotal)
                basicContractValue += provisionalSumTotal;

            return basicContractValue;
        }
    }
}
