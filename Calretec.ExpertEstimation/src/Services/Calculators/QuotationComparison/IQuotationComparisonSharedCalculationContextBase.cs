/*
 * Gives quotation comparison contexts the project currencies, both as an array and through lookup
 * by currency code.
 */
using Calretec.ExpertEstimation.Models.Calculation.Common;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
    public interface IQuotationComparisonSharedCalculationContextBase
    {
        ProjectCurrencyCalculationModel[] ProjectCurrencies { get; }

        ProjectCurrencyCalculationModel GetCurrency(string currencyCode);
    }
}
