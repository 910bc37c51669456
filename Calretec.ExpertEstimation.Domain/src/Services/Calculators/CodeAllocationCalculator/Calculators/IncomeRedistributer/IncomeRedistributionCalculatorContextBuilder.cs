/*
 * Builds the income-redistribution context from a code-set resource usage context by gathering
 * four dictionaries keyed by resource type. Two injected calculators supply the original
 * overhead-item margins and the original total margins. The direct-item margins are summed from
 * the direct cost spread results, and the overhead costs come from the estimated costs. The four
 * are handed to the context constructor in that order. Escalation is added to overhead cost only
 * when the context marks escalation as included in sell.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
    public class IncomeRedistributionCalculatorContextBuilder : IIncomeRedistributionCalculatorContextBuilder, IAmACodeAllocationCalculatorDependency
    {
        private readonly IOriginalOverheadItemMarginCalculator _originalOverheadItemMarginCalculator;
        private readonly IOriginalTotalMarginCalculator _originalTotalMarginCalculator;

        public IncomeRedistributionCalculatorContextBuilder(
            IOriginalOverheadItemMarginCalculator originalOverheadItemMarginCalculator,
            IOriginalTotalMarginCalculator originalTotalMarginCalculator
        )
        {
            _originalOverheadItemMarginCalculator = originalOverheadItemMarginCalculator;
            _originalTotalMarginCalculator = originalTotalMarginCalculator;
        }

        public IIncomeRedistributionCalculatorContext Build(ICodeSetResourceUsageCalculatorContext context)
        {
            var originalOverheadItemMarginsByResourceType = _originalOverheadItemMarginCalculator.GetOriginalOverheadItemMarginPerResourceType(context);
            var originalTotalMarginsByResourceType = _originalTotalMarginCalculator.GetOriginalTotalMarginPerResourceType(context);
            // Flattens the AllocatedMargin pairs of every direct cost spread result, groups them
            // by resource type and sums each group, with a null sum becoming 0. For example, two
            // results holding 10 and 5 for the same type give 15.
            var originalDirectItemMarginsByResourceType = context.DirectCostSpreadResultsById.Values
                .SelectMany(dc => dc.AllocatedMargin)
                .ToLookup(i => i.Key, i => i.Value)
                .ToDictionaryWithCapacity(i => i.Key, i => i.SumValuesOrDefault() ?? 0m);
            originalDirectItemMarginsByResourceType.PopulateResourceTypeDictionary();

            // Keys cover every non-group resource type, so a type with no estimated costs still
            // gets an entry of 0 rather than being absent.
            var originalOverheadCostsByResourceType = CommonConstants.NonGroupResourceTypes
                .ToDictionaryWithCapacity(
                    resourceType => resourceType, 
                    resourceType => GenerateRemainingOverheadCostForResourceType(context, resourceType)
                );

            var contextTenant = new IncomeRedistributionCalculatorContext(
                originalOverheadItemMarginsByResourceType,
                originalTotalMarginsByResourceType,
                originalDirectItemMarginsByResourceType,
                originalOverheadCostsByResourceType
            );
            return contextTenant;
        }

        /// <summary>
        /// Returns the overhead total without sell rates, taking null as 0, plus any escalation.
        /// For example, overhead 200 and escalation 20 give 220 when escalation is in sell and 200
        /// when it is not. A type missing from ResourceTypeEstimatedCosts gives 0.
        /// </summary>
        private static decimal GenerateRemainingOverheadCostForResourceType(ICodeSetResourceUsageCalculatorContext context, ResourceType i)
        {
            if (!context.EstimatedCosts.ResourceTypeEstimatedCosts.TryGetValue(i, out var resourceTypeEstimatedCostsContext))
            {
                return 0m;
            }

            return (resourceTypeEstimatedCostsContext.OverheadTotalWithoutSellRates ?? 0m) + GetOverheadEscalationTotal(context, resourceTypeEstimatedCostsContext);
        }

        /// <summary>
        /// Escalation counts only when it is included in sell, and a null escalation total counts
        /// as 0.
        /// </summary>
        private static decimal GetOverheadEscalationTotal(ICodeSetResourceUsageCalculatorContext context, ICodeSetResourceTypeEstimatedCostsContext resourceTypeEstimatedCostsContext)
        {
            if (!context.EscalationIncludedInSell)
            {
                return 0m;
            }

            return (resourceTypeEstimatedCostsContext.OverheadEscalationTotal ?? 0m);
        }
    }
}
