/*
 * Combines contract-value margins from a context into results keyed by Guid.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
	public interface IRegularMarginCalculator
	{
		IDictionary<Guid, RegularMarginCalculatorResult> CombineContractValueMargins(IRegularMarginCalculatorContext context);
	}
}
