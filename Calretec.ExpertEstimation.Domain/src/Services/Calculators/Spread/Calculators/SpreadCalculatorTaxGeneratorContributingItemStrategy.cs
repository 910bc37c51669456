/*
 * Calculates sales tax for a contributing item from its sell total, writing the tax amount, total
 * including tax and rate including tax back onto the spread result.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators
{
    [SpreadCalculatorTaxGeneratorProperties(true, false, false)]
    public class SpreadCalculatorTaxGeneratorContributingItemStrategy : ISpreadCalculatorTaxGeneratorStrategy
    {
        public void CalculateTax(IDirectCostScheduleItemSpreadResult spreadResult, IDirectCostScheduleItemCalculationResult calculationResult, TaxInformationDto taxInformation)
        {
            // A missing sell total leaves the row untouched.
            if (!spreadResult.SellTotal.HasValue)
                return;

            if (spreadResult.SellTotal == decimal.Zero)
            {
                spreadResult.SellTotalIncludingTax = 0;
                spreadResult.SellRateIncludingTax = 0;
                spreadResult.TaxAmount = 0;
            }

            // E.g. SellTotal 1000 at rate 0.2 gives TaxAmount 200 and SellTotalIncludingTax 1200;
            // with Quantity 4 the rate including tax is 300.
            spreadResult.TaxAmount = spreadResult.SellTotal * taxInformation.SalesTaxRate;
            spreadResult.SellTotalIncludingTax = spreadResult.SellTotal + spreadResult.TaxAmount;

            // The rate is only derived when a non-zero quantity exists; otherwise it is null, so
            // there is no division by zero.
            spreadResult.SellRateIncludingTax =
                calculationResult.Quantity.HasValue && calculationResult.Quantity.IsNotNullOrZero()
                    ? spreadResult.SellTotalIncludingTax / calculationResult.Quantity.Value
                    : null;
        }
    }
}
