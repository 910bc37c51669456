/*
 * Binds the shared nomination allocation to the overhead pool. Results go to AllocatedOverhead,
 * values come from the overhead pool's Pool member, and items take part only when their
 * ReceivesOverheadSpread flag is set.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public class OverheadNominationSpreadPoolAmountsCalculator : NominationSpreadPoolAmountsCalculatorBase
	{
		protected override Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty => (r) => r.AllocatedOverhead;

		protected override Func<ISpreadPools, ISpreadPool> SpreadPoolProperty => (p) => p.Overhead.Pool;

		protected override Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty => (i) => i.ReceivesOverheadSpread;
	}
}
