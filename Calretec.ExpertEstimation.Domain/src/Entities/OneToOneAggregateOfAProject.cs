/*
 * Base for aggregates tied one-to-one to a project, taking that project's id as their own Id.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Entities
{
    public abstract class OneToOneAggregateOfAProject : Aggregate
    {
        protected OneToOneAggregateOfAProject()
        { }

        protected OneToOneAggregateOfAProject(Guid projectId)
        {
            Id = projectId;
        }
    }
}
