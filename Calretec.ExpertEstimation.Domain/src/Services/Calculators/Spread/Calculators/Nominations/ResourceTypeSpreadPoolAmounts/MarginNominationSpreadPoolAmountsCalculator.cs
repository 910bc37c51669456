/*
 * Binds the shared nomination allocation to the margin pool. Results go to AllocatedMargin, values
 * are read from the margin pool itself, and items take part only when their ReceivesMarginSpread
 * flag is true.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public class MarginNominationSpreadPoolAmountsCalculator : NominationSpreadPoolAmountsCalculatorBase
	{
		protected override Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty => (r) => r.AllocatedMargin;

		protected override Func<ISpreadPools, ISpreadPool> SpreadPoolProperty => (p) => p.Margin;

		protected override Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty => (i) => i.ReceivesMarginSpread;
	}
}
