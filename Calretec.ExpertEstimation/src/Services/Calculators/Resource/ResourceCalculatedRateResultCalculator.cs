/*
 * Turns a resource calculation result into a rate through three chained steps. Each method calls
 * the next one down, so changing the base formula changes all three results.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Services.Calculators.Resource
{
	public class ResourceCalculatedRateResultCalculator : IResourceCalculatedRateResultCalculator
	{
		/// <summary>
		/// Example: result 100, applied factor 1.2 and tax impost 0.1 give 100 × 1.2 × 1.1 = 132. A
		/// conversion factor of 0.5 gives 66, and an adjustment of 4 gives 70. The adjustment is
		/// added last and is not scaled.
		/// </summary>
		public decimal CalculateCalculatedRate(decimal resourceCalculationResult, decimal currencyConversionFactor, decimal appliedFactor, decimal taxImpost, decimal rateAdjustment) =>
			CalculateResourceCurrencyRateInBaseCurrency(resourceCalculationResult, currencyConversionFactor, appliedFactor, taxImpost) + rateAdjustment;

		public decimal CalculateResourceCurrencyRateInBaseCurrency(decimal resourceCalculationResult, decimal currencyConversionFactor, decimal appliedFactor, decimal taxImpost) =>
			CalculateResourceCurrencyRate(resourceCalculationResult, appliedFactor, taxImpost) * currencyConversionFactor;

		public decimal CalculateResourceCurrencyRate(decimal resourceCalculationResult, decimal appliedFactor, decimal taxImpost) =>
			resourceCalculationResult * appliedFactor * (1 + taxImpost);
	}
}
