/*
 * Declares saving a project's matrix attribute metadata list, which returns a shared SaveResponse.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMatrixAttributeUpdateDomainService
    {
        SaveResponse Update(Guid projectId, MatrixAttributeMetadataListDto matrixAttributesList);
    }
}
