namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Subcontractor comparison calculation result.
    /// </summary>
    public interface ISubcontractorComparisonCalculationResult : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the collection of <see cref="ISubcontractorCalculationResult"/>.
        /// </summary>
        ICollection<ISubcontractorCalculationResult> Results { get; }

        /// <summary>
        /// Gets the total quoted.
        /// </summary>
        decimal? QuotedTotal { get; }

        /// <summary>
        /// Gets the self performing total.
        /// </summary>
        decimal? SelfPerformingTotal { get; }

        /// <summary>
        /// Gets the independent cost estimate total.
        /// </summary>
        decimal? IndependentCostEstimateTotal { get; }

        /// <summary>
        /// Gets the ranking.
        /// </summary>
        int? Rank { get; }

        /// <summary>
        /// Gets the percent different comparison between subcontractors and the independend cost estimate.
        /// </summary>
        decimal? PercentDifference { get; }

        /// <summary>
        /// Gets the total.
        /// </summary>
        decimal Total { get; }

        /// <summary>
        /// Gets the number of subcontractor items being compared.
        /// </summary>
        int NoOfSubcontractorItems { get; }

        /// <summary>
        /// Gets the selected subcontractor id.
        /// </summary>
        Guid SelectedSubcontractorId { get; }

        /// <summary>
        /// Gets the selected subcontractor calculation result.
        /// </summary>
        /// <returns>The selected subcontractor result.</returns>
        ISubcontractorCalculationResult GetSelectedSubcontractorCalculationResult();
    }
}
