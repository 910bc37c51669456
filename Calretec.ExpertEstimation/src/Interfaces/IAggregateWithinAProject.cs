/*
 * Aggregate that also carries the Guid of its project.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IAggregateWithinAProject : IAggregate, IEntity
    {
        Guid ProjectId { get; }
    }
}
