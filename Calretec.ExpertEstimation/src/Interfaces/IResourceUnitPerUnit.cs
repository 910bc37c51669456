namespace Calretec.ExpertEstimation.Interfaces
{
    using System;

    /// <summary>
    /// Resource unit per unit interface.
    /// </summary>
    public interface IResourceUnitPerUnit : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the unit of the unit multiplier.
        /// </summary>
        string Unit { get; }

        /// <summary>
        /// Gets the multiplier.
        /// </summary>
        decimal UnitMultiplier { get; }

        /// <summary>
        /// Gets the comment of the resource unit per unit.
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// Sets the unit.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="resource">The resource unit per unit to set the unit on.</param>
        /// <param name="unit">The unit of the unit.</param>
        void SetUnit(Guid projectId, IBaseResource resource, string unit);

        /// <summary>
        /// Sets the unit multiplier.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="resource">The resource unit per unit to set the unit on.</param>
        /// <param name="unitMultiplier">The multiplier.</param>
        void SetMultiplier(Guid projectId, IBaseResource resource, decimal unitMultiplier);

        /// <summary>
        /// Sets the comment.
        /// </summary>
        /// <param name="projectId">The id of the project where this instruction is to be dispatched to.</param>
        /// <param name="resource">The resource unit per unit to set the unit on.</param>
        /// <param name="comment">The comment.</param>
        void SetComment(Guid projectId, IBaseResource resource, string comment);
    }
}
