/*
 * Declares renaming a save point and changing its description. Each method takes a request wrapped
 * in RequestBase and returns its own response type.
 */
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;
using Calretec.ExpertEstimation.Dtos;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Domain service responsible for updating project save points
    /// </summary>
    public interface IProjectSavePointsUpdateDomainService
    {
        UpdateSavePointNameResponse UpdateSavePointName(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateSavePointNameRequest> request);
        UpdateSavePointDescriptionResponse UpdateSavePointDescription(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateSavePointDescriptionRequest> request);
    }
}
