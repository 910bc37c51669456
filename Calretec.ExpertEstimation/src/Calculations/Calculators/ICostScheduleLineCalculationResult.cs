/*
 * Per-line state for a cost schedule calculation: a compiled formula typed to the concrete line
 * context, a nullable calculated quantity, an error string and a nullable line number.
 * ReferencedDefines has no setter, so callers fill the existing dictionary in place rather than
 * replacing it.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Dtos;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface ICostScheduleLineCalculationResult
	{
		Guid Id { get; set; }

		IFormula<CostScheduleLineCalculationContext> CompiledFormula { get; set; }

		decimal? CalculatedQuantity { get; set; }

		Dictionary<string, ReferencedDefineDto> ReferencedDefines { get; }

		string FormulaError { get; set; }

		int? LineNumber { get; set; }
	}
}
