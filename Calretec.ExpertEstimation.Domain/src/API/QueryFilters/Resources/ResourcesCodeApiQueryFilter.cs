/*
 * Narrows a query of resource records to those whose Code passes the HasThePhrase check against
 * the Code text sent in the request, and leaves the query unchanged when no code was given.
 */
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Project;
using Calretec.ExpertEstimation.WebServices.Resource;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("Code")]
    public class ResourcesCodeApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            // Only null skips the filter, so any non-null value, even blank text, goes on to the
            // HasThePhrase check.
            if (requestModel.Code == null)
                return toFilter;

            // Each record's Code is the receiver of HasThePhrase, and the request text is its
            // argument.
            return toFilter.Where(p => p.Code.HasThePhrase(requestModel.Code));
        }
    }
}
