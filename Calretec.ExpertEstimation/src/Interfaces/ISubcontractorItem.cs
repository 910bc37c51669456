namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using System;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Subcontractor item interface.
    /// </summary>
    public interface ISubcontractorItem : IEntity, IIdentifiable, IGetPersisted, IHaveRateSourceFields
    {
        /// <summary>
        /// Gets the subcontractor comparison item id.
        /// </summary>
        Guid SubcontractorComparisonItemId { get; }

        /// <summary>
        /// Gets the subcontractor id.
        /// </summary>
        Guid SubcontractorId { get; }

        /// <summary>
        /// Gets the cost schedule item id.
        /// </summary>
        Guid CostScheduleItemId { get; }

        /// <summary>
        /// Gets the rate source subcoontractor.
        /// </summary>
        Guid RateSourceSubcontractorId { get; }

        /// <summary>
        /// Gets the comments.
        /// </summary>
        string Comments { get; }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        decimal Factor { get; }

        /// <summary>
        /// Gets the resource state.
        /// </summary>
        BaseResourceState ResourceState { get; }

        /// <summary>
        /// Gets the nullable override quantity.
        /// </summary>
        decimal? OverrideQuantity { get; }

        /// <summary>
        /// Gets the nullable estimated quantity.
        /// </summary>
        decimal? OverrideEstimatedQuantity { get; }

        /// <summary>
        /// Gets the nullable quoted rate.
        /// </summary>
        decimal? QuotedRate { get; }

        /// <summary>
        /// Gets the nullable independent cost estimate percent.
        /// </summary>
        decimal? IndependentCostEstimatePercent { get; }

        /// <summary>
        /// Gets a value indicating whether to use quantity only and not estimated.
        /// </summary>
        bool UseQuantityOnly { get; }

        /// <summary>
        /// Gets independent cost estiamte.
        /// </summary>
        IUpdatableCostEstimate CostEstimate { get; }

        /// <summary>
        /// Sets the quoted rate.
        /// </summary>
        /// <param name="quotedRate">The nullable quoted rate.</param>
        void SetQuotedRate(decimal? quotedRate);

        /// <summary>
        /// Updates the item.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="rateSourceSubcontractorId">The rate source subcontractor id.</param>
        /// <param name="independentCostEstimatePercent">The nullable independent cost estimate percent.</param>
        /// <param name="comments">The comments.</param>
        /// <param name="factor">The factor.</param>
        /// <param name="resourceState">The resource state.</param>
        /// <param name="overrideQuantity">The nullable override quantity.</param>
        /// <param name="estimatedQuantity">The nullable estimated quantity.</param>
        /// <param name="useQuantityOnly">
        ///     if set to <c>true</c> [use quantity only].
        /// </param>
        void UpdateItem(Guid projectId, Guid rateSourceSubcontractorId, decimal? independentCostEstimatePercent, string comments, decimal factor, BaseResourceState resourceState, decimal? overrideQuantity, decimal? estimatedQuantity, bool useQuantityOnly);

        /// <summary>
        /// Resets the cost estimate lines.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="mode">The calculation mode.</param>
        /// <param name="lines">The lines.</param>
        void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, IEnumerable<Dtos.CostEstimates.CostEstimateLineDto> lines);
    }
}
