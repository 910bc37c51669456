/*
 * Declares a single call that sets a project's take-off attributes from a metadata list DTO.
 */
using Calretec.ExpertEstimation.WebServices.TakeOff;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ITakeOffAttributeUpdateDomainService
    {
        SetTakeOffAttributesResponse Update(Guid projectId, TakeOffAttributeMetadataListDto takeOffAttributesList);
    }
}
