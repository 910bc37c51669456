/*
 * Calculates tax for a provisional sum item from its sell total, first converting that total to a
 * pre-tax amount when provisional sums are entered inclusive of tax.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    [SpreadCalculatorTaxGeneratorProperties(true, false, true)]
    public class SpreadCalculatorTaxGeneratorProvisionalSumItemStrategy : ISpreadCalculatorTaxGeneratorStrategy
    {
        public void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult, IDirectCostScheduleItemCalculationResult calculationResult,
            TaxInformationDto taxInformation)
        {
            // A missing sell total leaves the row untouched.
            if (!spreadResult.SellTotal.HasValue)
                return;

            if (spreadResult.SellTotal == decimal.Zero)
            {
                spreadResult.SellTotalIncludingTax = 0;
            }

            if (taxInformation.ProvisionalSumValuesAreInclusiveOfTax)
            {
                // Overwrites SellTotal with the pre-tax amount, e.g. 1200 at rate 0.2 becomes
                // 1000, so the lines below give tax 200 and a total including tax of 1200 again;
                // running this twice on one row would reduce it a second time.
                spreadResult.SellTotal = spreadResult.SellTotal/(decimal.One + taxInformation.SalesTaxRate);
            }

            spreadResult.TaxAmount = spreadResult.SellTotal*taxInformation.SalesTaxRate;
            spreadResult.SellTotalIncludingTax = spreadResult.SellTotal + spreadResult.TaxAmount;
            // Provisional sums get no per-unit rate including tax.
            spreadResult.SellRateIncludingTax = null;
        }
    }
}
