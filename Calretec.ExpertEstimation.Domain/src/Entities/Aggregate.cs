/*
 * Entity base whose Version starts at 0 and rises by one on each IncrementVersion call; subclasses
 * may override that step.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities;

public abstract class Aggregate : Entity, IAggregate
{
    protected Aggregate() : base() { }
    protected Aggregate(Guid id) : base(id) { }

    public int Version { get; set; } = 0;

    public virtual void IncrementVersion()
    {
        Version++;
    }
}
