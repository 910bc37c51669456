/*
 * Declares batch updates of spread groups in one project: name, description, unit and spread
 * allocation. Each takes a list of requests.
 */
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ISpreadGroupUpdateDomainService
    {
        UpdateNameResponse UpdateName(Guid projectId, List<UpdateSpreadGroupNameRequestDto> requests);
        UpdateDescriptionResponse UpdateDescription(Guid projectId, List<UpdateSpreadGroupDescriptionRequestDto> requests);
        UpdateUnitResponse UpdateUnit(Guid projectId, List<UpdateSpreadGroupUnitRequestDto> requests);
        UpdateSpreadGroupAllocationResponse UpdateSpreadAllocation(Guid projectId, List<UpdateSpreadGroupRequestDto> requests);
    }
}
