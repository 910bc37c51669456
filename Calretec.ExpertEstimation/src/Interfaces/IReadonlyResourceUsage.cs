namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Read only resource usage interface.
    /// </summary>
    public interface IReadOnlyResourceUsage : IGetPersisted
    {
        /// <summary>
        /// Gets the resource Ids that have been accumulated.
        /// </summary>
        IEnumerable<Guid> Resources { get; }

        /// <summary>
        /// Gets the resource ids and quantites accumulated against them.
        /// </summary>
        IDictionary<Guid, decimal> ResourceQuantities { get; }

        /// <summary>
        /// Gets the summation of unit quantities accumulated.
        /// </summary>
        IDictionary<string, decimal> UnitQuantities { get; }

        /// <summary>
        /// Gets the quantity for a specific resource.
        /// </summary>
        /// <param name="resourceId">The resource to be found.</param>
        /// <returns>The quantity if it exists, otherwise null.</returns>
        decimal? GetQuantity(Guid resourceId);

        /// <summary>
        /// Gets the unit usage totals.
        /// </summary>
        /// <returns>The collection of unit totals.</returns>
        Dictionary<string, decimal> GetUnitUsageTotals();

        /// <summary>
        /// Gets the total of the base resource type charged to a given resource type.
        /// </summary>
        /// <param name="resourceResults">The collection of <see cref="IResourceCalculationResultSummary"/>.</param>
        /// <param name="otherResourceType">The <see cref="ResourceType"/>.</param>
        /// <returns>The summation of all base resource types against a given resource type.</returns>
        IDictionary<ResourceType, decimal> GetBaseResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults, ResourceType otherResourceType);

        /// <summary>
        /// Gets the total of the base resource type.
        /// </summary>
        /// <param name="resourceResults">The collection of <see cref="IResourceCalculationResultSummary"/>.</param>
        /// <returns>The summation of all base resource types.</returns>
        IDictionary<ResourceType, decimal> GetBaseResourceTypeTotals(IDictionary<Guid, IResourceCalculationResultSummary> resourceResults);
    }
}
