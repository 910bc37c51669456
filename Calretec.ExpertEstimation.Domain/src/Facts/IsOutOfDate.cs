/*
 * Abstract project fact that carries an out-of-date aggregate of any Aggregate subtype through a
 * settable property.
 */
namespace Calretec.ExpertEstimation.Domain.Facts;

using System;
using Entities;

public abstract class IsOutOfDate<TAggregate> : ProjectRelatedFact, IIsOutOfDateFact<TAggregate>
    where TAggregate : Aggregate
{
    protected IsOutOfDate(Guid projectId) : base(projectId)
    {
    }

    public TAggregate Aggregate { get; set; }
}
