namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Subcontractor comparison item interface.
    /// </summary>
    public interface ISubcontractorComparisonItem : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the cost schedule item id.
        /// </summary>
        Guid CostScheduleItemId { get; }

        /// <summary>
        /// Gets the resource id.
        /// </summary>
        Guid ResourceId { get; }

        /// <summary>
        /// Gets the quantity.
        /// </summary>
        decimal Quantity { get; }

        /// <summary>
        /// Gets the nullable estimated quantity.
        /// </summary>
        decimal? EstimatedQuantity { get; }
    }
}
