namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Take off attribute interface.
    /// </summary>
    public interface ITakeOffAttribute : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        int SortOrder { get; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="name">The name.</param>
        void SetName(Guid projectId, string name);

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="description">The description.</param>
        void SetDescription(Guid projectId, string description);

        /// <summary>
        /// Sets the sort order.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="sortOrder">The sort order.</param>
        void SetSortOrder(Guid projectId, int sortOrder);
    }
}
