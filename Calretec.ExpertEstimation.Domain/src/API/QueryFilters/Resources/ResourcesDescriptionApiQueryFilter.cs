/*
 * Narrows a resource query to resources whose description satisfies HasThePhrase for the requested
 * text. A null request value returns the query untouched, so an unset field adds no restriction.
 */
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("Description")]
    public class ResourcesDescriptionApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (requestModel.Description == null)
            {
                return toFilter;
            }

            // The result is still IQueryable<ResourceDto>, returned as IQueryable<object> through
            // interface covariance; Where only composes the query here and does not run it.
            return toFilter.Where(p => p.Description.HasThePhrase(requestModel.Description));
        }
    }
}
