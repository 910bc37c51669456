namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Subcontractor comparison interface.
    /// </summary>
    public interface ISubcontractorComparison : IEntity, IIdentifiable, IGetPersisted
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
        /// Gets the Items lock record id.
        /// </summary>
        Guid ItemsLockRecordId { get; }

        /// <summary>
        /// Gets the items.
        /// </summary>
        IReadOnlyCollection<ISubcontractorComparisonItem> Items { get; }

        /// <summary>
        /// Gets the subcontractors.
        /// </summary>
        IReadOnlyCollection<ISubcontractor> Subcontractors { get; }

        /// <summary>
        /// Gets the selected subcontractor id.
        /// </summary>
        Guid SelectedSubcontractorId { get; }

        /// <summary>
        /// Gets a value indicating whether this comparison is confirmed.
        /// </summary>
        bool IsConfirmed { get; }

        /// <summary>
        /// Gets the quoted resource identifiers.
        /// </summary>
        ISet<Guid> QuotedResourceIds { get; }

        /// <summary>
        /// Sets the name.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="name">The name.</param>
        /// <returns>The previous name.</returns>
        string SetName(Guid projectId, string name);

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="description">The description.</param>
        /// <returns>The previous description.</returns>
        string SetDescription(Guid projectId, string description);

        /// <summary>
        /// Sets the selected subcontractor id.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="subcontractorId">The subcontractor id.</param>
        /// <returns>The previous selected subcontractor id.</returns>
        Guid SetSelectedSubcontractorId(Guid projectId, Guid subcontractorId);

        /// <summary>
        /// Sets whether the comparison is confirmed.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="isConfirmed">A value indicating whehter this comparison has been confirmend.</param>
        /// <returns>The previous value.</returns>
        bool SetIsConfirmed(Guid projectId, bool isConfirmed);

        /// <summary>
        /// Adds the subcontractor.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="subcontractor">The subcontractor.</param>
        void AddSubcontractor(Guid projectId, ISubcontractor subcontractor);

        /// <summary>
        /// Removes the subcontractors.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="ids">The subcontractor ids to be removed.</param>
        /// <returns>Removed subcontractors.</returns>
        ISubcontractor[] RemoveSubcontractors(Guid projectId, Guid[] ids);

        /// <summary>
        /// Sets the items.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="items">The items.</param>
        /// <returns>The previous items.</returns>
        ISubcontractorComparisonItem[] SetItems(Guid projectId, IReadOnlyCollection<ISubcontractorComparisonItem> items);
    }
}
