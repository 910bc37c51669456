/*
 * Calculates a template calendar into a separate result object using a shared context and a map
 * from classification ids to their names; returns nothing.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ITemplateCalendarCalculator
	{
		void Calculate(ITemplateCalendarCalculationContext calculationContext, ITemplateCalendar templateCalendar, ITemplateCalendarCalculationResult templateCalendarResult, IDictionary<Guid, string> classificationNameLookups);
	}
}
