/*
 * Binds the shared nomination allocation to the pre-margin adjustment pool. Results go to
 * AllocatedPremarginAdjustment, values are read from that pool directly, and items take part only
 * when their ReceivesPreAdjustmentSpread flag is set.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public class PremarginAdjustmentNominationSpreadPoolAmountsCalculator : NominationSpreadPoolAmountsCalculatorBase
	{
		protected override Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty => (r) => r.AllocatedPremarginAdjustment;

		protected override Func<ISpreadPools, ISpreadPool> SpreadPoolProperty => (p) => p.PremarginAdjustment;

		protected override Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty => (i) => i.ReceivesPreAdjustmentSpread;
	}
}
