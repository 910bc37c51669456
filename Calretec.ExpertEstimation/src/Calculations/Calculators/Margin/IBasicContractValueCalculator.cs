/*
 * Derives one basic contract value from estimated cost, margin results, fixed margin and
 * provisional sums, with a provisional-sum flag.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
	public interface IBasicContractValueCalculator
	{
		decimal CalculateValue(decimal estimatedCostTotal, IProjectMarginResults projectMarginResults, decimal fixedMarginTotal, decimal provisionalSumTotal, bool includeProvisionalSumTotal);
	}
}
