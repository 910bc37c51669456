using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Group resource whose cost is built from its own cost estimate lines.
    /// </summary>
    public interface IUpdatableGroupResource : IUpdatableResource, IGroupResource
    {
        /// <summary>
        /// Recreates the Cost Estimate based on the lines and updates BaseQuantity.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="mode"></param>
        /// <param name="lines"></param>
        void ResetCostEstimateLines(System.Guid projectId, CostEstimateCalculationMode mode, IEnumerable<CostEstimateLineDto> lines);

        bool SetBaseQuantity(System.Guid projectId, decimal baseQuantity);

        /// <summary>
        /// Changes the Duration Type to the resources Cost Estimate.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="durationType"></param>
        void SetDurationType(System.Guid projectId, DurationPeriodLength durationType);

        /// <summary>
        /// Changes the Duration to the resources Cost Estimate.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="duration"></param>
        void SetDuration(System.Guid projectId, decimal? duration);
    }
}
