namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Schedule item resource type totals interface.
    /// </summary>
    public interface IScheduleItemResourceTypeTotals : IResourceTypeTotals
    {
        /// <summary>
        /// Gets the totals of the <see cref="IBaseCostEstimate"/> used for margin.
        /// </summary>
        IDictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; }
    }
}
