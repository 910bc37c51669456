// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
    /// <summary>
    /// Three rate calculations share their inputs in shrinking sets. The full calculated rate also
    /// takes currency conversion and a rate adjustment, the base-currency rate drops the
    /// adjustment, and the resource-currency rate drops the conversion factor as well. Each
    /// calculation returns a plain decimal.
    /// </summary>
    public interface IResourceCalculatedRateResultCalculator
    {
        decimal CalculateCalculatedRate(
            decimal resourceCalculationResult,
            decimal currencyConversionFactor,
            decimal appliedFactor,
            decimal taxImpost,
            decimal rateAdjustment);

        decimal CalculateResourceCurrencyRateInBaseCurrency(
            decimal resourceCalculationResult,
            decimal currencyConversionFactor,
            decimal appliedFactor,
            decimal taxImpost);

        decimal CalculateResourceCurrencyRate(
            decimal resourceCalculationResult,
            decimal appliedFactor,
            decimal taxImpost);
    }
}
