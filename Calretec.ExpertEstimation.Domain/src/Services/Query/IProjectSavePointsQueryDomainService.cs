/*
 * Declares one lookup returning a project's save points aggregate by project id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectSavePointsQueryDomainService
    {
        ProjectSavePoints GetProjectSavePoints(Guid projectId);
    }
}
