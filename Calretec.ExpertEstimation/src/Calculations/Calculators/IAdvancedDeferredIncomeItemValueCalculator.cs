/*
 * Same signature as the other item calculators but a distinct type; the NotNull marks guide
 * analysers only and do not stop a null at runtime.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IAdvancedDeferredIncomeItemValueCalculator
	{
		void Calculate([NotNull] IAdvancedDeferredIncomeCalculationContext context, [NotNull] IAdvancedDeferredIncomeCalculationModel model);
	}
}
