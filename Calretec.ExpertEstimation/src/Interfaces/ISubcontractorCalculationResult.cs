namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Subcontractor calculation result interface.
    /// </summary>
    public interface ISubcontractorCalculationResult : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets collection of <see cref="ISubcontractorItemCalculationResult"/>.
        /// </summary>
        ICollection<ISubcontractorItemCalculationResult> Results { get; }

        /// <summary>
        /// Gets the result of the independent cost estimate.
        /// </summary>
        ICostEstimateCalculationResult IndependentCostEstimateCalculationResult { get; }

        /// <summary>
        /// Gets or sets the percentage difference between the independent cost estimate calculation result total and the total from the subcontractor items.
        /// </summary>
        decimal? PercentageDifference { get; set; }

        /// <summary>
        /// Gets or sets the ranking against the other comparisons.
        /// </summary>
        int? Rank { get; set; }

        /// <summary>
        /// Gets the total of all quoted items factored.
        /// </summary>
        decimal? QuotedTotalFactored { get; }

        /// <summary>
        /// Gets the total of the <see cref="IBaseCostEstimate"/> allocated total where the factors are applied to the subcontractor items.
        /// </summary>
        decimal? IndependentCostEstimateAllocatedTotal { get; }

        /// <summary>
        /// Gets the self performing total calculation result.
        /// </summary>
        decimal? SelfPerformingTotal { get; }

        /// <summary>
        /// Gets the total of the self performing total and the quoted subcontrator items.
        /// </summary>
        decimal Total { get; }
    }
}
