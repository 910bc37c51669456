/*
 * Calculates a take-off into a separate result object, given a map from attribute ids to their
 * names.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ITakeOffCalculator
	{
		void Calculate(ITakeOffCalculationContext calculationContext, ITakeOff takeOff, ITakeOffCalculationResult takeOffResult, IDictionary<Guid, string> attributeNameLookups);
	}
}
