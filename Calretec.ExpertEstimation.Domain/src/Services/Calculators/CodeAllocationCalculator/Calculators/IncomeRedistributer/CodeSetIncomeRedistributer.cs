/*
 * Runs income redistribution for a code set as a sequence of injected steps. Unless the code set's
 * values were calculated from spread results, one redistribution context is built from the
 * resource usage context. That context is then passed, with the original context, to every step in
 * ascending Step order, so each step sees whatever earlier steps changed in the shared state.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer.Steps;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Calculators.IncomeRedistributer
{
	public class CodeSetIncomeRedistributer : ICodeSetIncomeRedistributer, IAmACodeAllocationCalculatorDependency
	{
		private readonly IEnumerable<ICodeSetIncomeRedistributerStep> _steps;
		private readonly IIncomeRedistributionCalculatorContextBuilder _incomeRedistributionCalculatorContextBuilder;

		public CodeSetIncomeRedistributer(
			IIncomeRedistributionCalculatorContextBuilder
				incomeRedistributionCalculatorContextBuilder,
			IEnumerable<ICodeSetIncomeRedistributerStep> steps)
		{
			_steps = steps;
			_incomeRedistributionCalculatorContextBuilder = incomeRedistributionCalculatorContextBuilder;
		}
		
		public void Redistribute(ICodeSetResourceUsageCalculatorContext context)
		{
			// Code sets whose values come from spread results are left untouched: no context is
			// built and no step runs.
			if (context.CodeSet.ValuesCalculatedBasedOnSpreadResults)
			{
				return;
			}

			var incomeRedistributionCalculatorContext = _incomeRedistributionCalculatorContextBuilder.Build(context);
			
			// OrderBy is stable, so steps with equal Step values run in the order the injected
			// collection yields them.
			var orderedSteps = _steps.OrderBy(s => s.Step);
			
			foreach (var step in orderedSteps)
			{
				step.Execute(context, incomeRedistributionCalculatorContext);
			}
		}
	}
}
