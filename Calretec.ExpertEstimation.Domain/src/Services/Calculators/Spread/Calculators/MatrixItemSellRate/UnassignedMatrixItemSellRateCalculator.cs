/*
 * Sets sell rates for matrix items that have no assigned schedule items, by applying a markup
 * ratio derived from the matrix items that do. Calculate picks one of two ratios. When every
 * assigned context is rate-only or equivalent, it uses a plain average of sell rate over estimated
 * rate. Otherwise it uses a quantity-weighted ratio of matrix spread sell rate to matrix
 * calculated rate. Each new sell rate is then passed to the spread rounding calculator.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.MatrixItemSellRate
{
	public class UnassignedMatrixItemSellRateCalculator : IUnassignedMatrixItemSellRateCalculator
	{

		private readonly ISpreadRoundingCalculator _spreadRoundingCalculator;

		public UnassignedMatrixItemSellRateCalculator(ISpreadRoundingCalculator spreadRoundingCalculator)
		{
			_spreadRoundingCalculator = spreadRoundingCalculator;
		}

		public void Calculate(IEnumerable<IMatrixItemSellRateCalculatorItemContext> withoutAssignments, IEnumerable<IMatrixItemSellRateCalculatorItemContext> withAssignments, ISpreadCalculatorContext context)
		{
			// Only apply special treatment if both sets are populated and the withAssignments set contains nothing but rate only items
			if (!withoutAssignments.Any() || !withAssignments.Any())
			{
				return;
			}

			if (withAssignments.All(a => a.IsScheduleItemIsRateOnlyOrEquivalent))
			{
				ApplySellRateForRateOnlyScenario(withoutAssignments, withAssignments, context);
				return;
			}

			ApplyWeightedSellRate(withoutAssignments, withAssignments, context);
		}

		private void ApplySellRateForRateOnlyScenario(IEnumerable<IMatrixItemSellRateCalculatorItemContext> withoutAssignments, IEnumerable<IMatrixItemSellRateCalculatorItemContext> withAssignments, ISpreadCalculatorContext context)
		{
			// Each assigned item contributes its spread sell rate divided by its estimated rate,
			// or 0 when the estimated rate is 0. The dictionary indexer throws if an assigned item
			// has no spread result yet.
			var sellRate = withAssignments
				.Sum(c => c.AssignedItems.Sum(csi => csi.EstimatedRate != 0 ? context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[csi.Id].SellRate / csi.EstimatedRate : 0))
				.GetValueOrDefault(0);

			// The divisor counts every assigned item, including those that added 0. For example,
			// sell rates 12 and 10 over estimated rates 10 and 10 give (1.2 + 1.0) / 2 = 1.1.
			var divisor = withAssignments.Sum(c => c.AssignedItems.Count());
			var weightedPercentageMarkup = divisor == 0 ? 0 : sellRate / divisor;

			withoutAssignments.ForEach(wa =>
			{
				var matrixCalculationResult = context.MatrixItemResultsByMatrixName[wa.MatrixItemIdentifier.MatrixName].Results.SingleOrDefault(mir => mir.MatrixItemName == wa.MatrixItem.MatrixItemName);
				// A matrix calculated rate of 50 with markup 1.1 gives 55. When no matrix result
				// of that name exists, the nullable product is null and the sell rate becomes 0,
				// which is still rounded.
				wa.CalculatedSellRate = (weightedPercentageMarkup * matrixCalculationResult?.CalculatedRate).GetValueOrDefault();
				_spreadRoundingCalculator.CalculateRoundedMatrixItemSellRate(wa, context);
			});
		}

		private void ApplyWeightedSellRate(IEnumerable<IMatrixItemSellRateCalculatorItemContext> withoutAssignments, IEnumerable<IMatrixItemSellRateCalculatorItemContext> withAssignments, ISpreadCalculatorContext context)
		{
			var contextsWithMatrixItemAssignments = withAssignments.Where(i => i.AssignedItems.Any(j => j.ItemType == CostScheduleItemType.Contributing) && (i.MatrixItemResult?.CalculatedRate ?? 0) != 0).ToArray();
			// The divisor sums the quantities of all assigned items in those contexts, not only
			// the Contributing ones.
			var divisor = contextsWithMatrixItemAssignments.SelectMany(s => s.AssignedItems).Sum(s => s.Quantity);

			if (divisor == 0)
			{
				return;
			}

			// Example: a context with sell rate 60, calculated rate 50 and quantity 10 adds 12,
			// and one with 40, 40 and 30 adds 30. 42 / 40 gives a markup of 1.05, so an unassigned
			// item with calculated rate 20 gets 21.
			var totalWeightedPercentageMarkup = contextsWithMatrixItemAssignments.Sum(csi => csi.MatrixItemSpreadResult.SellRate / csi.MatrixItemResult.CalculatedRate * csi.AssignedItems.Sum(s => s.Quantity)).GetValueOrDefault(0);
			var weightedPercentageMarkup = totalWeightedPercentageMarkup / divisor;

			withoutAssignments.ForEach(wa =>
			{
				var matrixCalculationResult = context.MatrixItemResultsByMatrixName[wa.MatrixItemIdentifier.MatrixName].Results.SingleOrDefault(mir => mir.MatrixItemName == wa.MatrixItem.MatrixItemName);
				var apcc = matrixCalculationResult?.CalculatedRate ?? 0;

				// Unlike the rate-only path, an item with no matrix result or a zero rate keeps
				// its existing sell rate and is not rounded.
				if (apcc == 0)
				{
					return;
				}

				wa.CalculatedSellRate = weightedPercentageMarkup * apcc;
				_spreadRoundingCalculator.CalculateRoundedMatrixItemSellRate(wa, context);
			});
		}
	}
}
