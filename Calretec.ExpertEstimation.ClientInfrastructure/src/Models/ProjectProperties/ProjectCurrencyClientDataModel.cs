/*
 * Describes one project currency by code, name and two conversion factors.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

public class ProjectCurrencyClientDataModel
{
	public ProjectCurrencyClientDataModel
	(
		string currencyCode,
		string currencyName,
		decimal baseCurrencyToCurrency,
		decimal currencyToBaseCurrency
	)
	{
		CurrencyCode = currencyCode;
		CurrencyName = currencyName;
		// Both factors are stored exactly as passed; nothing derives one from the other or checks
		// that they are reciprocal.
		BaseCurrencyToCurrency = baseCurrencyToCurrency;
		CurrencyToBaseCurrency = currencyToBaseCurrency;
	}

	public string CurrencyCode { get; set; }
	public string CurrencyName { get; set; }
	public decimal BaseCurrencyToCurrency { get; set; }
	public decimal CurrencyToBaseCurrency { get; set; }
}
