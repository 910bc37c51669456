namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Resource type totals interface.
    /// </summary>
    public interface IResourceTypeTotals
    {
        /// <summary>
        /// Gets the total amount of all costs for each resource type.
        /// </summary>
        IDictionary<ResourceType, decimal?> ResourceTypeTotals { get; }
    }
}
