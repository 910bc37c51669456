/*
 * Works out tax for every direct cost schedule item in a project's spread result by picking a
 * strategy per item and letting it update that item's spread row in place. Strategies arrive as
 * Autofac Meta wrappers whose metadata holds three flags: contributing, rate-only and provisional
 * sum. Each item's flags come from its calculation result type and from whether it has a
 * provisional sum, and the first strategy whose metadata matches all three is used. A missing
 * calculation result, a missing item or an unmatched flag combination stops the run with an
 * ExpertEstimationException, leaving rows already processed changed.
 */
using Autofac.Features.Metadata;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Metadata;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    public class SpreadCalculatorTaxGenerator : ISpreadCalculatorTaxGenerator
    {
        /// <summary>
        /// The strategies are searched on every lookup, so their order only matters if two share
        /// the same flags.
        /// </summary>
        private readonly IEnumerable<Meta<ISpreadCalculatorTaxGeneratorStrategy, SpreadCalculatorTaxGeneratorStrategyMetadata>> _strategies;

        public SpreadCalculatorTaxGenerator(IEnumerable<Meta<ISpreadCalculatorTaxGeneratorStrategy, SpreadCalculatorTaxGeneratorStrategyMetadata>> strategies)
        {
            _strategies = strategies;
        }

        public void CalculateTaxForItems(SpreadCalculatorContext context)
        {
            foreach (var kvp in context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById)
            {
                var directCostScheduleItemSpreadRow = kvp.Value;
                IDirectCostScheduleItem directCostScheduleItem;
                IDirectCostScheduleItemCalculationResult directCostScheduleItemCalculationResult;

                // Both lookups must succeed for the spread row's id; if either fails, the else
                // branch throws.
                if (context.DirectCostScheduleItemCalculationResultsById.TryGetValue(kvp.Key, out directCostScheduleItemCalculationResult) 
                    && context.DirectCostScheduleItemsById.TryGetValue(kvp.Key, out directCostScheduleItem))
                {
                    var isProvisionalSum = directCostScheduleItem.ProvisionalSum.HasValue;
                    // Contributing and rate-only come from the calculation result type, while
                    // provisional sum comes from the item itself, e.g. a contributing item with a
                    // ProvisionalSum value asks for (true, false, true).
                    var isContributingItem = directCostScheduleItemCalculationResult.ItemType == CostScheduleItemType.Contributing;
                    var isRateOnlyItem = directCostScheduleItemCalculationResult.ItemType == CostScheduleItemType.RateOnly;
                    var strategy =
                        GetStrategy(isContributingItem, isRateOnlyItem, isProvisionalSum);

                    if (strategy == null)
                        throw new ExpertEstimationException("Strategy for Tax Generation not found (Contributing:{0} RateOnly:{1} ProvisionalSum: {2}"
                            .FormatWith(new object[] { isContributingItem, isRateOnlyItem, isProvisionalSum }));

                    strategy.CalculateTax(directCostScheduleItemSpreadRow, directCostScheduleItemCalculationResult, context.TaxInformation);
                }
                else
                {
                    throw new ExpertEstimationException("Direct Cost Schedule Item Calculated results not found for Id: {0}"
                                                        .FormatWith(new object[] { kvp.Key }));
                }
            }
        }

        private ISpreadCalculatorTaxGeneratorStrategy GetStrategy(bool isContributing, bool isRateOnly,
            bool isProvisionalSum)
        {
            // FirstOrDefault yields null when no metadata matches, which the caller turns into an
            // exception.
            var strategyMeta = _strategies.FirstOrDefault(i => 
                i.Metadata.IsContributingItem == isContributing 
                && i.Metadata.IsRateOnlyItem == isRateOnly
                && i.Metadata.IsProvisionalSum == isProvisionalSum);

            return strategyMeta != null ? strategyMeta.Value : null;
        }
    }
}
