/*
 * Returns tag information for the current context's project by unwrapping the result of the tags
 * query domain service.
 */
using Calretec.ExpertEstimation.Dtos.Tags.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class TagsQueryService : ITagsQueryService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITagsQueryDomainService _tagsQueryDomainService;

        public TagsQueryService(ICurrentContext currentContext, ITagsQueryDomainService tagsQueryDomainService)
        {
            _currentContext = currentContext;
            _tagsQueryDomainService = tagsQueryDomainService;
        }


        public GetTagsResponse GetTags(GetTagsRequest request)
        {
            // GetTags returns an object of its own, and only its TagsInfo member is carried into
            // the new response; the request is ignored.
            return new GetTagsResponse()
            {
                TagsInfo = _tagsQueryDomainService.GetTags(_currentContext.ProjectId).TagsInfo
            };
        }
    }
}
