/*
 * Calculates tax for a rate-only item from its sell rate alone, and clears the total and tax
 * amount fields.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    [SpreadCalculatorTaxGeneratorProperties(false, true, false)]
    public class SpreadCalculatorTaxGeneratorRateOnlyItemStrategy : ISpreadCalculatorTaxGeneratorStrategy
    {
        public void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult, IDirectCostScheduleItemCalculationResult calculationResult, TaxInformationDto taxInformation)
        {
            // A missing sell rate leaves the row untouched.
            if (!spreadResult.SellRate.HasValue)
                return;

            if (spreadResult.SellRate == decimal.Zero)
            {
                spreadResult.SellRateIncludingTax = 0;
            }

            // E.g. SellRate 50 at rate 0.2 gives 60 including tax, while the tax amount and total
            // including tax become null.
            spreadResult.SellRateIncludingTax = spreadResult.SellRate * (decimal.One + taxInformation.SalesTaxRate);
            spreadResult.SellTotalIncludingTax = null;
            spreadResult.TaxAmount = null;
        }
    }
}
