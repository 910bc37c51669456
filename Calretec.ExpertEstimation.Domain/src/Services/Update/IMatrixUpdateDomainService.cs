/*
 * Declares batch edits to the matrices of a project. Field updates are wrapped in RequestBase, and
 * names, descriptions, units and default quantities each take a list of requests. Only the name
 * update also takes a client id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMatrixUpdateDomainService
    {
        UpdateMatrixFieldsResponse UpdateFields(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateMatrixFieldsRequest> req);
        UpdateNameResponse UpdateName(Guid projectId, int clientId, List<UpdateMatrixNameRequestDto> requests);
        UpdateDescriptionResponse UpdateDescription(Guid projectId, List<UpdateMatrixDescriptionRequestDto> requests);
        UpdateUnitResponse UpdateUnit(Guid projectId, List<UpdateMatrixUnitRequestDto> requests);
        UpdateDefaultQuantityResponse UpdateDefaultQuantity(Guid projectId, List<UpdateMatrixDefaultQuantityRequestDto> requests);
    }
}
