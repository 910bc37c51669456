/*
 * Narrows a resource query to resources whose name satisfies HasThePhrase for the requested text.
 * A null request value leaves the query as it was.
 */
using System.Linq;

using Calretec.ExpertEstimation.APIv2Models.RequestModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.API.QueryFilters.Resources
{
    [ApiQueryFilterField("Name")]
    public class ResourcesNameApiQueryFilter : ApiQueryFilter<ResourceDto, ResourcesRequestModel>
    {
        protected override IQueryable<object> DoFilter(IQueryable<ResourceDto> toFilter, ResourcesRequestModel requestModel)
        {
            if (requestModel.Name == null)
            {
                return toFilter;
            }

            return toFilter.Where(p => p.Name.HasThePhrase(requestModel.Name));
        }
    }
}
