using System;

namespace Calretec.ExpertEstimation.Domain
{
    /// <summary>
    /// Marker that identifies classes that create a new aggregate
    /// </summary>
    public interface ICreateAnAggregate
    {
        /// <summary>
        /// Creates a new aggregate for the given project.
        /// </summary>
        void Create(Guid projectId);
    }
}
