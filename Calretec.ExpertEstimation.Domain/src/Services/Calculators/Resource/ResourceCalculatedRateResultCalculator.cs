namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Resource
{
  /// <summary>
  /// Represents a default implementation of the IResourceCalculatedRateResultCalculator.
  /// </summary>
  public class ResourceCalculatedRateResultCalculator : IResourceCalculatedRateResultCalculator
  {
    /// <summary>
    /// Calculates the calculated rate for resources.
    /// </summary>
    /// <param name="resourceCalculationResult">The calculation operation result of a ResourceCalculationStrategy Implementation.</param>
    /// <param name="currencyConversionFactor">The conversion rate between the resource currency and the base currency.</param>
    /// <param name="appliedFactor">The applied factors.</param>
    /// <param name="taxImpost">The tax and impost, in decimal form.</param>
    /// <param name="rateAdjustment">A rate adjustment, in the resource's currency.</param>
    /// <returns>The calculated rate in the base currency.</returns>
    public decimal CalculateCalculatedRate(decimal resourceCalculationResult, decimal currencyConversionFactor, decimal appliedFactor, decimal taxImpost, decimal rateAdjustment)
    {
      // The adjustment is added after currency conversion, so it is not scaled by the conversion
      // factor even though it is in the resource's currency. For example, a result of 100, factor
      // 1.1, tax 0.1, conversion 2 and adjustment 5 gives 247.
      return this.CalculateResourceCurrencyRateInBaseCurrency(resourceCalculationResult, currencyConversionFactor, appliedFactor, taxImpost) + rateAdjustment;
    }

    /// <summary>
    /// Calculates the resource rate in the base currency.
    /// </summary>
    /// <param name="resourceCalculationResult">The result of the ResourceCalculationStrategy.</param>
    /// <param name="currencyConversionFactor">The currency conversion factor for the base currency.</param>
    /// <param name="appliedFactor">The applied factors.</param>
    /// <param name="taxImpost">The tax and impost, in decimal form.</param>
    /// <returns>The resource rate in the base currency.</returns>
    public decimal CalculateResourceCurrencyRateInBaseCurrency(decimal resourceCalculationResult, decimal currencyConversionFactor, decimal appliedFactor, decimal taxImpost)
    {
      // Conversion applies to the already factored and taxed rate, so the order of multiplication
      // does not change the result.
      return this.CalculateResourceCurrencyRate(resourceCalculationResult, appliedFactor, taxImpost) * currencyConversionFactor;
    }

    /// <summary>
    /// Calculates the resource rate in the resource's currency.
    /// </summary>
    /// <param name="resourceCalculationResult">The result of the ResourceCalculationStrategy.</param>
    /// <param name="appliedFactor">The applied factors</param>
    /// <param name="taxImpost">The tax and impost, in decimal form.</param>
    /// <returns>The resource rate in the resource's currency.</returns>
    public decimal CalculateResourceCurrencyRate(decimal resourceCalculationResult, decimal appliedFactor, decimal taxImpost)
    {
      // Tax is a fraction rather than a percentage: 0.15 means 15%. For example, 200 * 1.1 * 1.15
      // gives 253. An applied factor of zero always yields zero.
      return resourceCalculationResult * appliedFactor * (1 + taxImpost);
    }
  }
}
