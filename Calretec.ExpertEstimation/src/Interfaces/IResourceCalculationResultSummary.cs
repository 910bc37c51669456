namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

    /// <summary>
    /// Resource calculation result summary interface.
    /// </summary>
    public interface IResourceCalculationResultSummary : IResourceForAccumulatingUsage
    {
        /// <summary>
        /// Gets the calculated rate of the resource.
        /// </summary>
        decimal CalculatedRate { get; }

        /// <summary>
        /// Gets the resource usage of the resource.
        /// </summary>
        ResourceUsage ResourceUsage { get; }

        /// <summary>
        /// Gets or sets the carbon price and the usage for a given resource.
        /// </summary>
        Dictionary<Guid, decimal> CarbonFactorUsage { get; set; }
    }
}
