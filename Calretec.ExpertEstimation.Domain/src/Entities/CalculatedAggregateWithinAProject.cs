/*
 * Adds a nullable LastCalculated time to project-level aggregates; only the two-argument
 * constructor sets it, so the other constructors leave it null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities;

public abstract class CalculatedAggregateWithinAProject : OneToOneAggregateOfAProject, IGetCalculated
{
    protected CalculatedAggregateWithinAProject() : base() { }
    protected CalculatedAggregateWithinAProject(Guid projectId) : base(projectId) { }
    protected CalculatedAggregateWithinAProject(Guid projectId, DateTimeOffset? lastCalculated) : base(projectId) { LastCalculated = lastCalculated; }

    public DateTimeOffset? LastCalculated { get; set; }
}
