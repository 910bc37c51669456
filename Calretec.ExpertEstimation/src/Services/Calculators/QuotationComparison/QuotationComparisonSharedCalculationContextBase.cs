/*
 * Stores the project's currencies and resolves one by its code; derived contexts pass the array up
 * through the constructor.
 */
using Calretec.ExpertEstimation.Exceptions.Currencies;
using Calretec.ExpertEstimation.Models.Calculation.Common;
using System.Linq;

namespace Calretec.ExpertEstimation.Services.Calculators.QuotationComparison
{
	public abstract class QuotationComparisonSharedCalculationContextBase : IQuotationComparisonSharedCalculationContextBase
	{
		protected QuotationComparisonSharedCalculationContextBase(ProjectCurrencyCalculationModel[] projectCurrencies)
		{
			ProjectCurrencies = projectCurrencies;
		}

		public ProjectCurrencyCalculationModel[] ProjectCurrencies { get; }

		public ProjectCurrencyCalculationModel GetCurrency(string currencyCode)
		{
			// Matches by exact, case-sensitive string equality and takes the first hit if codes
			// repeat; an unknown code throws CurrencyCodeNotFoundInProjectException instead of
			// returning null.
			ProjectCurrencyCalculationModel projectCurrencyWithCode = ProjectCurrencies.FirstOrDefault(c => c.CurrencyCode == currencyCode);

			if (projectCurrencyWithCode == null)
			{
				throw new CurrencyCodeNotFoundInProjectException(currencyCode);
			}

			return projectCurrencyWithCode;
		}
	}
}
