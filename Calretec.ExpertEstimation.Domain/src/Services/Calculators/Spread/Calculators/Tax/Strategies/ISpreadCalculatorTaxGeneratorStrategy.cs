/*
 * Defines a per-item tax strategy. UseThisStrategy tests a direct item, while ItemType and the
 * nullable IsProvisionalItem expose what the strategy is tied to. CalculateTax works on an item's
 * spread result with the shared context.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies
{
    public interface ISpreadCalculatorTaxGeneratorStrategy
    {
        void CalculateTax(
            IDirectCostScheduleItemSpreadResult spreadResult,
            IDirectScheduleItemForSpreadCalculations directCostItem,
            ISpreadCalculatorContext context);

        bool UseThisStrategy(IDirectScheduleItemForSpreadCalculations item);
        CostScheduleItemType ItemType { get; }
        bool? IsProvisionalItem { get; }
    }
}
