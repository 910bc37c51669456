namespace Calretec.ExpertEstimation.Interfaces
{
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Subcontractor item calculation result interface.
    /// </summary>
    public interface ISubcontractorItemCalculationResult : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the effective factor.
        /// </summary>
        decimal EffectiveFactor { get; }

        /// <summary>
        /// Gets the rate of the quoted item factored.
        /// </summary>
        decimal? FactoredRate { get; }

        /// <summary>
        /// Gets the total of the quoted item factored.
        /// </summary>
        decimal? QuotedTotalFactored { get; }

        /// <summary>
        /// Gets the total of the <see cref="IBaseCostEstimate"/> allocated total where the factors are applied to the subcontractor items.
        /// </summary>
        decimal? IndependentCostEstimateAllocatedTotal { get; }

        /// <summary>
        /// Gets the cost estimate calculation result.
        /// </summary>
        ICostEstimateCalculationResult CostEstimateCalculationResult { get; }

        /// <summary>
        /// Gets the resource state.
        /// </summary>
        BaseResourceState ResourceState { get; }

        /// <summary>
        /// Gets the quoted rate.
        /// </summary>
        decimal Rate { get; }

        /// <summary>
        /// Gets the quoted total.
        /// </summary>
        decimal Total { get; }
    }
}
