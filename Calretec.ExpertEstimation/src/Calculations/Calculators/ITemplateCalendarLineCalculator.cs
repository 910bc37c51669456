/*
 * Calculates one template calendar line into its own result object, sharing the calendar-wide
 * context.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ITemplateCalendarLineCalculator
	{
		void Calculate(ITemplateCalendarCalculationContext templateCalendarContext, ITemplateCalendarLine line, ITemplateCalendarLineCalculationResult lineResult);
	}
}
