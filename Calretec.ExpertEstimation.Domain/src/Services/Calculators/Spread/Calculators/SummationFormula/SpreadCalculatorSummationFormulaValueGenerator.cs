/*
 * Evaluates the spread formulas of summation items and stores their output in new spread results.
 * Standard and provisional items are taken in line number order, and every one of them gets a
 * compiled item-result formula before any summation formula runs. Each summation item then
 * receives a new result flagged IsSummation, replacing any earlier entry, and its formula is run
 * through the spread formula factory. The formulas share one parent context, whose project
 * messages are copied to the calculator context once all items are done.
 */
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Exceptions;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SummationFormula;

public class SpreadCalculatorSummationFormulaValueGenerator : ISpreadCalculatorSummationFormulaValueGenerator
{
	public void CalculateSummationTotals(ISpreadCalculatorContext context)
	{
		var parentContext = new DirectCostScheduleSpreadCalculationContext(context.GlobalVariables,
			context.TakeOffVariables, context.DirectCostScheduleItemsById,
			context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById, context.UserDefinedColumnValueLookup);

		var summationItems = context.DirectCostScheduleItemsById.Values.Where(i =>
				i.Mode is CostScheduleItemMode.Standard or CostScheduleItemMode.Provisional)
			.OrderBy(i => i.LineNumber)
			.ToArray();

		if (!summationItems.Any())
		{
			return;
		}

		// Compiled for every selected item, not only summations, and before any spread formula in
		// the loop below is executed.
		summationItems.ForEach(item => { item.CompiledFormula = context.FormulaFactoryForItemResult.Create(item.Formula); });

		foreach (var item in summationItems)
		{
			if (!item.IsSummation)
			{
				continue;
			}

			var itemSpreadResult = new DirectCostScheduleItemSpreadResult
				{ IsSummation = item.IsSummation };
			context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[item.Id] = itemSpreadResult;

			ExecuteFormula(parentContext, item,
				context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[item.Id],
				context.FormulaFactoryForSpread);

		}

		// Copied once after all items have run, so messages raised by any formula end up on the
		// calculator context.
		foreach (var message in parentContext.ProjectMessages)
		{
			context.AddProjectMessage(message);
		}
	}

	/// <summary>
	/// Builds the formula from the item's text with the spread factory. An invalid formula returns
	/// without running and leaves the fresh result as created. A ParserException is swallowed, so
	/// one bad formula does not stop the remaining items.
	/// </summary>
	private void ExecuteFormula(IDirectCostScheduleSpreadCalculationContext parentContext,
		IDirectScheduleItemForSpreadCalculations item, IDirectCostScheduleItemSpreadResult itemSpreadResult,
		IFormulaFactory<DirectCostScheduleItemSpreadCalculationContext> formulaFactoryForSpread)
	{
		try
		{
			var formula = formulaFactoryForSpread.Create(item.Formula);

			var itemResult = item.GetResult();

			if (!formula.IsValid)
			{
				return;
			}

			var directCostScheduleCalculationContext = new DirectCostScheduleItemSpreadCalculationContext(parentContext,
				itemResult, itemSpreadResult);

			formula.Compiled(directCostScheduleCalculationContext);
		}
		catch (ParserException)
		{
		}
	}
}
