namespace Calretec.ExpertEstimation.Services.Calculators.Resource
{
	/// <summary>
	/// Calculates resource calculated rate result according to currency factor and resource calculation flags (taxImpost and automaticallyApplyRateAdjustment)
	/// </summary>
	public interface IResourceCalculatedRateResultCalculator
	{
		/// <summary>
		/// All rates are decimal to avoid binary rounding on money values.
		/// </summary>
		decimal CalculateCalculatedRate(decimal resourceCalculationResult, decimal currencyConversionFactor, decimal appliedFactor, decimal taxImpost, decimal rateAdjustment);
		/// <summary>
		/// Same inputs as CalculateCalculatedRate without the rate adjustment, giving the rate in
		/// base currency.
		/// </summary>
		decimal CalculateResourceCurrencyRateInBaseCurrency(decimal resourceCalculationResult, decimal currencyConversionFactor, decimal appliedFactor, decimal taxImpost);

		/// <summary>
		/// Takes no conversion factor, so the result stays in the resource's own currency.
		/// </summary>
		decimal CalculateResourceCurrencyRate(decimal resourceCalculationResult, decimal appliedFactor, decimal taxImpost);
    }
}
