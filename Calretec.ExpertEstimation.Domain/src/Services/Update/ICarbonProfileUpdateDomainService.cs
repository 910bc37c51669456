/*
 * Declares the carbon profile updates for a project: one call changes profile fields from a single
 * request, and the other saves an array of carbon factors.
 */
using System;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ICarbonProfileUpdateDomainService
    {
        StandardResponse UpdateFields(Guid projectId, UpdateCarbonProfileFieldsRequest request);
        SaveResponse UpdateFactors(Guid projectId, CarbonFactorDto[] factors);
    }
}
