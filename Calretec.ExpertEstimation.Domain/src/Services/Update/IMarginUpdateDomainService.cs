/*
 * Declares margin updates for a project through two UpdateProjectMargins overloads. One takes a
 * single margin DTO; the other takes an array of margins, a summary lock id and a client id.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Domain service responsible for updating Margins
    /// </summary>
    public interface IMarginUpdateDomainService
    {
        UpdateProjectMarginsResponse UpdateProjectMargins(Guid projectId, MarginDto projectMargins);
        void EscelationNoLongerEnabled(Guid projectId);
        SaveResponse UpdateProjectMargins(Guid projectId, Guid projectSummaryLockId, int clientId, ProjectPropertiesMarginDto[] margins);
    }
}
