/*
 * Apply returns an OriginalCostEstimateOfProratedUpdate, while Revert takes a
 * CostEstimateOfProratedUpdate, a different type.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations
{
	public interface IApplyProrata
	{
		OriginalCostEstimateOfProratedUpdate Apply(decimal oldValue, decimal newValue, ICostEstimate costEstimate);

		void Revert(ICostEstimate costEstimate, CostEstimateOfProratedUpdate exportModel);
	}
}
