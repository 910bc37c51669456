/*
 * Base for facts tied to one project; the project id is fixed at construction.
 */
namespace Calretec.ExpertEstimation.Domain.Facts;

using System;

public abstract class ProjectRelatedFact : IProjectRelatedFact
{
    protected ProjectRelatedFact(Guid projectId)
    {
        ProjectId = projectId;
    }

    public Guid ProjectId { get; private set; }
}
