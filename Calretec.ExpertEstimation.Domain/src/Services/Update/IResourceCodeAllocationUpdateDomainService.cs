/*
 * Declares a single batch update of resource code allocations for one project, taking a list of
 * requests.
 */
using Calretec.ExpertEstimation.WebServices.Code;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IResourceCodeAllocationUpdateDomainService
    {
        UpdateResourcesResponse Update(Guid projectId, List<UpdateResourceCodeAllocationRequestDto> requests);
    }
}
