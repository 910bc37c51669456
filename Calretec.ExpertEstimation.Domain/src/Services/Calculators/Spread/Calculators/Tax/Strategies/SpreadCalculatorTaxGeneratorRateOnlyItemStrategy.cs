/*
 * Computes tax for rate-only items on the sell rate alone, for example rate 10 at 0.15 giving
 * 11.5. For a non-zero rate the total including tax and the tax amount are set to null. A zero
 * rate sets only the rate including tax, and a null rate changes nothing.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies
{
    public class SpreadCalculatorTaxGeneratorRateOnlyItemStrategy : SpreadCalculatorTaxGeneratorStrategyBase
    {
        public override void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult,
            IDirectScheduleItemForSpreadCalculations directCostItem, ISpreadCalculatorContext context)
        {
            if (spreadResult.SellRate == null)
            {
                return;
            }

            if (spreadResult.SellRate == 0)
            {
                spreadResult.SellRateIncludingTax = 0;
                return;
            }

            spreadResult.SellRateIncludingTax = spreadResult.SellRate * (1m + context.TaxInformation.SalesTaxRate);
            spreadResult.SellTotalIncludingTax = null;
            spreadResult.TaxAmount = null;
        }

        public override CostScheduleItemType ItemType => CostScheduleItemType.RateOnly;
        public override bool? IsProvisionalItem => null;
    }
}
