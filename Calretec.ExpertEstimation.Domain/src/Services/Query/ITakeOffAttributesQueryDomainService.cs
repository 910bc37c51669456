/*
 * Declares one query contract that takes only a user id, with no project id, and returns a
 * DistinctTakeOffAttributesFromAllProjectsResponse.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
    using System;

    public interface ITakeOffAttributesQueryDomainService
    {
        DistinctTakeOffAttributesFromAllProjectsResponse GetDistinctTakeOffAttributesFromAllProjects(Guid userId);
    }
}
