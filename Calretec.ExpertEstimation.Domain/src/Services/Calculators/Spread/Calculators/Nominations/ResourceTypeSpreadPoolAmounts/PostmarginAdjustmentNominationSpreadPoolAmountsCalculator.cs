/*
 * Binds the shared nomination allocation to the post-margin adjustment pool. Results go to
 * AllocatedPostmarginAdjustments, values are read from that pool directly, and items take part
 * only when their ReceivesPostAdjustmentSpread flag is set.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public class PostmarginAdjustmentNominationSpreadPoolAmountsCalculator : NominationSpreadPoolAmountsCalculatorBase
	{
		protected override Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty => (r) => r.AllocatedPostmarginAdjustments;

		protected override Func<ISpreadPools, ISpreadPool> SpreadPoolProperty => (p) => p.PostmarginAdjustment;

		protected override Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty => (i) => i.ReceivesPostAdjustmentSpread;
	}
}
