/*
 * Creates project save points, either from a wrapped request or in memory for a project id.
 */
using System;

using Calretec.ExpertEstimation.Domain.Entities.SavePointsAggregate;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IProjectSavePointCreationDomainService
    {
        /// <summary>
        /// Marked Obsolete; CreateSavePointInMemory takes only a project id instead.
        /// </summary>
        [Obsolete] ISavePoint Create(RequestBase<CreateProjectSavePointRequest> request);
        ISavePoint CreateSavePointInMemory(Guid projectId);
    }
}
