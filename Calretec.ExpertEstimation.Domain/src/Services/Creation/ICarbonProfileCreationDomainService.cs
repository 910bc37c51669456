/*
 * Creates, re-inserts and pastes carbon profiles for a project, and can undo a paste.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ICarbonProfileCreationDomainService
    {
        AddCarbonProfileResponse Create(Guid projectId);

        /// <summary>
        /// Takes profiles, factors and removed resource allocations keyed by Guid, and returns a
        /// plain array of Guids rather than a response object.
        /// </summary>
        Guid[] ReInsert(
            Guid projectId,
            CarbonProfileDto[] profiles,
            CarbonFactorDto[] factors,
            Dictionary<Guid, CarbonProfileAllocationDto[]> removedResourceAllocations
        );

        ReInsertCarbonProfileResponse Paste(Guid projectId, PasteCarbonProfilesRequest pasteRequest);
        /// <summary>
        /// The undo takes its own request type, separate from the paste request.
        /// </summary>
        UndoPasteCarbonProfileResponse UndoPaste(Guid projectId, UndoPasteCarbonProfilesRequest request);
    }
}
