/*
 * Carries the two names RateSourceCalculator needs: the exact name of the take-off fallback source
 * and the label placed in calculated display names.
 */
namespace Calretec.ExpertEstimation.Services.Calculators.RateSource
{
	public class RateSourceCalculatorOptions
	{
		public RateSourceCalculatorOptions(string originalValuesName, string contextName)
		{
			OriginalValuesName = originalValuesName;
			ContextName = contextName;
		}

		public string OriginalValuesName { get; set; }
		public string ContextName { get; set; }
	}
}
