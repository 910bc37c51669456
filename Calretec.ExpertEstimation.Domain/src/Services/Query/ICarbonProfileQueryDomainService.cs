using System;
using Calretec.ExpertEstimation.Domain.Models.CarbonProfiles;


namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    /// <summary>
    ///     Provides functions for querying project carbon profiles.
    /// </summary>
    public interface ICarbonProfileQueryDomainService
    {
        /// <summary>
        ///     Query carbon profiles associated with a project Id
        /// </summary>
        /// <param name="projectId">Project identifier for which carbon profiles are being requested</param>
        /// <returns>GetGetProfilesResponse with a collection of carbon profiles</returns>
        GetGetProfilesResponse GetProfiles(Guid projectId);

        /// <summary>
        /// Query carbon profiles associated with provided profile Ids and project Id.
        /// </summary>
        /// <param name="projectId">Project identifier the profiles belong to</param>
        /// <param name="profileIds">Array of carbon profile identifiers of the profiles to return</param>
        /// <returns>GetGetProfilesResponse with a collection of carbon profiles</returns>
        GetGetProfilesResponse GetProfilesById(Guid projectId, Guid[] profileIds);
    }
}
