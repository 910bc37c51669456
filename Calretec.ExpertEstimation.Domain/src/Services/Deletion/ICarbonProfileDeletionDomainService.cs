/*
 * Declares deletion of carbon profiles by id within a project, with a flag for profiles that are
 * in use.
 */
using System;
using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface ICarbonProfileDeletionDomainService
{
    RemoveCarbonProfileResponse Delete(Guid projectId, Guid[] ids, bool confirmDeleteInUse);
}
