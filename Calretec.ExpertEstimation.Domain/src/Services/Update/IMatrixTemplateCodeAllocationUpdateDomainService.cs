/*
 * Declares a batch update of matrix template code allocations from a list of request DTOs.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMatrixTemplateCodeAllocationUpdateDomainService
    {
        UpdateMatrixTemplatesResponse Update(Guid projectId, List<UpdateMatrixTemplateCodeAllocationRequestDto> requests);
    }
}
