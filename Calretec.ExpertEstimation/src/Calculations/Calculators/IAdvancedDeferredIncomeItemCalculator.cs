/*
 * Calculates one deferred income entry against its shared context; the JetBrains NotNull marks are
 * analyser hints only and add no runtime null check.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IAdvancedDeferredIncomeItemCalculator
	{
		void Calculate([NotNull] IAdvancedDeferredIncomeCalculationContext context, [NotNull] IAdvancedDeferredIncomeCalculationModel model);
	}
}
