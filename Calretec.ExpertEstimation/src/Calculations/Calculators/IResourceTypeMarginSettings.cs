/*
 * Persistable per-resource-type margin percentages for risks and opportunities and for pre-margin
 * adjustments.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IResourceTypeMarginSettings : IGetPersisted
	{
		decimal RiskOpportunitiesMarginPercentage { get; set; }

		decimal PremarginAdjustmentsMarginPercentage { get; set; }
	}
}
