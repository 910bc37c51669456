namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using System;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Subcontractor interface.
    /// </summary>
    public interface ISubcontractor : IEntity, IIdentifiable, IGetPersisted, IHaveRateSourceLines
    {
        /// <summary>
        /// Gets the notes about the subcontractor.
        /// </summary>
        string Notes { get; }

        /// <summary>
        /// Gets a value indicating whether the subcontractor is automatically proportioned.
        /// </summary>
        bool IsAutomaticProportioned { get; }

        /// <summary>
        /// Gets a value indicating whether the subcontractor is excluded from the comparison.
        /// </summary>
        bool IsExcluded { get; }

        /// <summary>
        /// Gets the factor.
        /// </summary>
        decimal Factor { get; }

        /// <summary>
        /// Gets a value indicating whether the subcontractor is the self-performing subcontractor.
        /// </summary>
        bool IsSelfPerformingSubcontractor { get; }

        /// <summary>
        /// Gets the collection of <see cref="ISubcontractorItem"/> associated to the subcontractor.
        /// </summary>
        IReadOnlyCollection<ISubcontractorItem> Items { get; }

        /// <summary>
        /// Gets the cost estimate.
        /// </summary>
        IUpdatableCostEstimate CostEstimate { get; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="name">The name.</param>
        /// <returns>The previous name.</returns>
        string SetName(Guid projectId, string name);

        /// <summary>
        /// Sets the notes.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="notes">The notes.</param>
        /// <returns>The previous notes.</returns>
        string SetNotes(Guid projectId, string notes);

        /// <summary>
        /// Sets whether the subcontractor is to be automatically proportioned.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="isAutomaticProportioned">True indicating the subcontractor is automatically proportioned.</param>
        /// <returns>The previous value.</returns>
        bool SetAutomaticProportioning(Guid projectId, bool isAutomaticProportioned);

        /// <summary>
        /// Sets whether the subcontractor is excluded from the comparison.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="isExcluded">True to exclude the subcontractor from the comparison.</param>
        /// <returns>The previous value.</returns>
        bool SetIsExcluded(Guid projectId, bool isExcluded);

        /// <summary>
        /// Sets the factor. If the subcontractor is the self performing subcontractor the factor will always be 1.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="factor">The factor.</param>
        /// <returns>The previous factor.</returns>
        decimal SetFactor(Guid projectId, decimal factor);

        /// <summary>
        /// Sets the items. If the subcontractor is the self performing subcontractor no items will be set.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="items">The items.</param>
        /// <param name="raiseFact">Optional true to raise a dirty state otherwise false not to.</param>
        /// <returns>The previous collection of <see cref="ISubcontractorItem"/>.</returns>
        ISubcontractorItem[] SetItems(Guid projectId, IEnumerable<ISubcontractorItem> items, bool raiseFact = true);
        
        /// <summary>
        /// Resets the cost estimate lines.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="mode">The calculation mode.</param>
        /// <param name="lines">The lines.</param>
        void ResetCostEstimateLines(Guid projectId, CostEstimateCalculationMode mode, IEnumerable<Dtos.CostEstimates.CostEstimateLineDto> lines);
    }
}
