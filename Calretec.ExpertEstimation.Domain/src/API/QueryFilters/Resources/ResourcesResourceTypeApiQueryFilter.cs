/*
 * Narrows a resource query by resource type. When the request gives no type, the query is returned
 * as it is. Otherwise each row's type enum is turned into its member name and matched against the
 * request text with HasThePhrase.
 */
using System.Linq;
using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources {

    [ApiQueryFilterField(nameof(ResourcesRequestModel.ResourceType))]
    public class ResourcesResourceTypeApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel> {

        /// <summary>
        /// The type is compared by its enum name, so callers send text, not a numeric code; an
        /// empty string is not null and still filters.
        /// </summary>
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
            => requestModel.ResourceType == null
                ? toFilter
                : toFilter.Where(p => p.ResourceType.ToString().HasThePhrase(requestModel.ResourceType));
    }
}
