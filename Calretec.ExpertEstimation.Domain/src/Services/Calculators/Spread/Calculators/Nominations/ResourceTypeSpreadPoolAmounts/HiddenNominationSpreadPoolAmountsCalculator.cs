/*
 * Binds the shared nomination allocation to the hidden item pool. Results go to
 * AllocatedHiddenItems, values come from the hidden item pool's Pool member, and items take part
 * only when ReceivesHiddenItemSpread is set.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public class HiddenNominationSpreadPoolAmountsCalculator : NominationSpreadPoolAmountsCalculatorBase
	{
		protected override Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty => (r) => r.AllocatedHiddenItems;

		protected override Func<ISpreadPools, ISpreadPool> SpreadPoolProperty => (p) => p.HiddenItem.Pool;

		protected override Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty => (i) => i.ReceivesHiddenItemSpread;
	}
}
