/*
 * Computes tax for provisional-sum contributing items on the total only, and always clears the
 * rate including tax when a non-zero total reaches the end. A null total leaves everything as it
 * was. A zero total sets only SellTotalIncludingTax, so TaxAmount and SellRateIncludingTax keep
 * their earlier values.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax.Strategies
{
    public class SpreadCalculatorTaxGeneratorProvisionalSumItemStrategy : SpreadCalculatorTaxGeneratorStrategyBase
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

                return;
            }

            if (context.TaxInformation.ProvisionalSumValuesAreInclusiveOfTax)
            {
                // This overwrites SellTotal itself with the amount before tax, so later readers
                // such as the project totals see the reduced value; 115 at 0.15 becomes 100, then
                // tax 15 and total 115.
                spreadResult.SellTotal /= 1m + context.TaxInformation.SalesTaxRate;
            }

            // for example Ex Dcd 10$.  If 15% tax rate. 
            //15% of 10 = 1.5
            //1.5 added for price value of item = 11.5
            spreadResult.TaxAmount = spreadResult.SellTotal * context.TaxInformation.SalesTaxRate;
            spreadResult.SellTotalIncludingTax = spreadResult.SellTotal + spreadResult.TaxAmount;
            spreadResult.SellRateIncludingTax = null;
        }

        public override CostScheduleItemType ItemType => CostScheduleItemType.Contributing;
        public override bool? IsProvisionalItem => true;
    }
}
