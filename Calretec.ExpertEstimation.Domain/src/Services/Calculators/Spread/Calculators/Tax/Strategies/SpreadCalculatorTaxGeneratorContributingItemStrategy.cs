/*
 * Computes tax for contributing, non-provisional items from both the sell total and the sell rate
 * at the context's sales tax rate. A null sell total leaves every tax field as it was. A zero
 * total sets all three tax fields to zero.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies
{
    public class SpreadCalculatorTaxGeneratorContributingItemStrategy : SpreadCalculatorTaxGeneratorStrategyBase
    {
        public override void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult,
            IDirectScheduleItemForSpreadCalculations directCostItem, ISpreadCalculatorContext context)
        {
            if (spreadResult.SellTotal == null)
            {
                return;
            }

            if (spreadResult.SellTotal == 0)
            {
                spreadResult.SellTotalIncludingTax = 0;
                spreadResult.SellRateIncludingTax = 0;
                spreadResult.TaxAmount = 0;

                return;
            }

            // For example, SellTotal 100 at rate 0.15 gives TaxAmount 15 and SellTotalIncludingTax
            // 115, and SellRate 8 gives SellRateIncludingTax 9.2.
            spreadResult.TaxAmount = spreadResult.SellTotal * context.TaxInformation.SalesTaxRate;
            spreadResult.SellTotalIncludingTax = spreadResult.SellTotal + spreadResult.TaxAmount;
            spreadResult.SellRateIncludingTax = spreadResult.SellRate * (1m + context.TaxInformation.SalesTaxRate);
        }

        public override CostScheduleItemType ItemType => CostScheduleItemType.Contributing;
        public override bool? IsProvisionalItem => false;
    }
}
