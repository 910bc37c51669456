/*
 * Declares two overloads that return a ProjectSource, one from a project id and one from a Project
 * entity.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectSourceQueryDomainService
    {
        ProjectSource GetProjectSource(Guid projectId);
        ProjectSource GetProjectSource(Project project);
    }
}
