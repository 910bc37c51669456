/*
 * Declares lookups of one project's information DTO and of password requirements across projects.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IProjectInformationQueryDomainService
    {
        ProjectInformationDto GetProjectInformation(Guid projectId);
        /// <summary>
        /// Takes no project id and returns a bool for each project Guid.
        /// </summary>
        IDictionary<Guid, bool> GetProjectPasswordRequirements();
    }
}
