/*
 * Binds the shared nomination allocation to the risk and opportunity pool. Results go to
 * AllocatedRiskAndOpportunity, values are read from that pool directly, and items take part only
 * when ReceivesRiskAndOpportunitiesSpread is set.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Pools;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts
{
	public class RiskAndOpportunityNominationSpreadPoolAmountsCalculator : NominationSpreadPoolAmountsCalculatorBase
	{
		protected override Func<IItemSpreadResult, IDictionary<ResourceType, decimal?>> AllocatedPoolValueProperty => (r) => r.AllocatedRiskAndOpportunity;

		protected override Func<ISpreadPools, ISpreadPool> SpreadPoolProperty => (p) => p.RiskAndOpportunity;

		protected override Func<IDirectScheduleItemForSpreadCalculations, bool> ReceivesPoolProperty => (i) => i.ReceivesRiskAndOpportunitiesSpread;
	}
}
