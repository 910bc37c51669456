/*
 * Declares one query returning a project's tags as a response object.
 */
using System;
using Calretec.ExpertEstimation.Dtos.Tags.Query;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface ITagsQueryDomainService
    {
        GetTagsResponse GetTags(Guid projectId);
    }
}
