/*
 * Holds the working state for nominating one spread item: its item context, the nominated total
 * and the markup still left to place. The remaining markup starts as the nominated total minus the
 * item's estimated total, so a nomination of 1200 on an item estimated at 1000 starts with 200. It
 * is settable so that later steps can change it.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations
{
	public class SpreadNominationCalculationContext : ISpreadNominationCalculationContext
	{
		public ISpreadItemCalculatorContext ItemContext { get; }

		public SpreadNominationCalculationContext([NotNull] ISpreadItemCalculatorContext itemContext, decimal? nominatedTotal)
		{
			ItemContext = itemContext;
			NominatedTotal = nominatedTotal;
			RemainingNominationMarkup = nominatedTotal.GetValueOrDefault() - itemContext.SpreadItem.EstimatedTotal;
		}

		public decimal? NominatedTotal { get; }
		public decimal RemainingNominationMarkup { get; set; }
		/// <summary>
		/// True when the item's allocated specific override margin total is not zero, as judged by
		/// the IsZero extension.
		/// </summary>
		public bool HasOverrideMargin => !ItemContext.SpreadResult.AllocatedSpecificOverrideMarginTotal.IsZero();
	}
}
