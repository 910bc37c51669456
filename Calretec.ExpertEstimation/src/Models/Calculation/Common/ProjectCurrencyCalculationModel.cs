/*
 * Pairs a currency code with its conversion factor to the base currency. Both are set once in the
 * constructor and are read-only afterwards.
 */
namespace Calretec.ExpertEstimation.Models.Calculation.Common
{
    public class ProjectCurrencyCalculationModel
    {
        public ProjectCurrencyCalculationModel(
            string currencyCode,
            decimal currencyToBaseCurrency)
        {
            CurrencyCode = currencyCode;
            CurrencyToBaseCurrency = currencyToBaseCurrency;
        }

        public string CurrencyCode { get; }
        public decimal CurrencyToBaseCurrency { get; }
    }
}
